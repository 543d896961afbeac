/*
 * Carries native change notifications to the managed UpdateEvent. The constructor allocates a
 * native block that holds a GC root for the delegates object and the function pointer of
 * HandleUpdate, and GetBase hands that block to native code as an IBLBase pointer. Native
 * callbacks enter HandleUpdate, which converts the native address into a TDDSAddress and raises
 * the event. Disposing resets the block, frees the root and deletes the block.
 */
using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;
using a;

namespace RENNELIX.LibraryManager
{
    public partial class TDDSDescriptionObserver : IDisposable
    {
        public event TDDSDescriptionObserverHandler UpdateEvent;

        protected unsafe TDescriptionObserverImpl* _iblDescriptionObserver;

        /// <summary>
        /// Creates the native observer the stack reports description updates through: its slot
        /// calls HandleUpdate, and its GC root keeps the delegate.
        /// </summary>
        public unsafe TDDSDescriptionObserver()
        {
            TDescriptionObserverDelegates delegates = new TDescriptionObserverDelegates();
            delegates.Update = new TDescriptionObserverDelegates.TUpdateDelegate(HandleUpdate);
            // The block is 16 units of Module1.PointerScale in size. It holds a zeroed word at 0,
            // an int set to 1 at 4, the GC root at 8 and the callback pointer at 12, all in those
            // units.
            _iblDescriptionObserver = (TDescriptionObserverImpl*)Module1.@new((nuint)(16 * Module1.PointerScale));
            *(nint*)_iblDescriptionObserver = 0;
            *(int*)((nint)_iblDescriptionObserver + 4 * Module1.PointerScale) = 1;
            // The root is created before GcRootSet stores the delegates in it. Keeping the
            // delegates reachable this way keeps the function pointer stored at offset 12 usable.
            Module1.GcRootCreate((DescriptionObserverDelegatesGcRoot*)((nint)_iblDescriptionObserver + 8 * Module1.PointerScale));
            Module1.GcRootSet((DescriptionObserverDelegatesGcRoot*)((nint)_iblDescriptionObserver + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblDescriptionObserver + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.Update);
        }

        /// <summary>
        /// The handler is copied to a local before the null test, so a subscriber removed in
        /// between cannot turn it null before the call.
        /// </summary>
        protected void raise_UpdateEvent(TDDSAddress value0)
        {
            TDDSDescriptionObserverHandler handler = null;

            if ((handler = UpdateEvent) != null)
            {
                handler(value0);
            }
        }
        private void __Dispose()
        {
            this.__Finalize();
        }

        /// <summary>
        /// Releases the native description observer once: clears its slot, frees its GC root and
        /// deletes it. A second call does nothing.
        /// </summary>
        private unsafe void __Finalize()
        {
            if (_iblDescriptionObserver != null)
            {
                // Reset comes first, then the root inside the block is freed, then the block
                // itself; deleting the block first would leave the root's address pointing into
                // freed memory.
                Module1.Reset(_iblDescriptionObserver);
                Module1.GcRootFree((DescriptionObserverDelegatesGcRoot*)((nint)_iblDescriptionObserver + 8 * Module1.PointerScale));
                Module1.delete(_iblDescriptionObserver);
                _iblDescriptionObserver = null;
            }
        }

        /// <summary>
        /// Throws InvalidPointer after disposal; the pointer returned is the observer block itself.
        /// </summary>
        public unsafe IBLBase* GetBase()
        {
            if (_iblDescriptionObserver == null)
                throw new TAPIException(TAPIError.InvalidPointer);

            IBLBase* pbaseRet = ((IBLBase*)_iblDescriptionObserver);
            return pbaseRet;
        }
        /// <summary>
        /// Called from native code; every exception, a subscriber's too, is swallowed.
        /// </summary>
        protected unsafe virtual void HandleUpdate(UInt32 iidAddress, IBLBase* pIAddress)
        {
            TDDSAddress address = null;
            try
            {
                address = TDDSAddress.FromNative(pIAddress);
                raise_UpdateEvent(address);
            }
            catch (Exception)
            {
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.__Dispose();
            }
            else
            {
                this.__Finalize();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
