/*
 * Lets native code ask managed subscribers to load or save file instance data through one .NET
 * event. The constructor builds a native block with two function-pointer slots aimed at HandleLoad
 * and HandleSave and roots their delegates in that block; GetBase hands out the native side. Each
 * callback wraps the address spec and stream, packs them with the two handles into a TLoad or
 * TSave, raises Event synchronously and returns a status code. Subscribers receive the common base
 * CPersistenceData and tell a load from a save by its runtime type.
 */
using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager.Interop.Standard;
using a;

namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Holds the Load and Save delegates. They are stored in the GC root so they stay reachable
    /// while native code holds their pointers.
    /// </summary>
    internal class TFileInstanceObserverDelegates
    {
        /// <summary>
        /// The handles arrive as int but are narrowed to ushort when the TLoad or TSave is built.
        /// </summary>
        public unsafe delegate uint TLoadDelegate(int hDevice, int hFileInstance, IBLBase* pIAddressSpec, IBLBase* pIStream);

        public unsafe delegate uint TSaveDelegate(int hDevice, int hFileInstance, IBLBase* pIAddressSpec, IBLBase* pIStream);

        public TLoadDelegate Load;

        public TSaveDelegate Save;
    }

    /// <summary>
    /// Empty common base of TLoad and TSave, so both travel through the single
    /// TDDSFileInstanceObserverHandler event.
    /// </summary>
    public class CPersistenceData
    {
    }

    /// <summary>
    /// Carries one load request: the device and file instance handles, the address spec and the
    /// stream, all fixed at construction. Dispose releases nothing, so disposing a TLoad does not
    /// dispose its stream or address spec.
    /// </summary>
    public class TLoad : CPersistenceData, IDisposable
    {
        #region Constructor & Destructor

        public TLoad(ushort hDevice, ushort hFileInstance, RENNELIX.Common.TCLAddressSpec addressSpec, TStream stream)
        {
            _hDevice = hDevice;
            _hFileInstance = hFileInstance;
            _addressSpec = addressSpec;
            _stream = stream;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {

        }
        #endregion

        #region Public Attributes

        public ushort DeviceInstance
        {
            get
            {
                ushort temp = _hDevice;
                return temp;
            }
        }

        public ushort FileInstance
        {
            get
            {
                ushort temp = _hFileInstance;
                return temp;
            }
        }

        public RENNELIX.Common.TCLAddressSpec AddressSpec
        {
            get
            {
                RENNELIX.Common.TCLAddressSpec temp = _addressSpec;
                return temp;
            }
        }

        public TStream Stream
        {
            get
            {
                TStream temp = _stream;
                return temp;
            }
        }
        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected ushort _hDevice;
        protected ushort _hFileInstance;
        protected RENNELIX.Common.TCLAddressSpec _addressSpec;
        protected TStream _stream;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }

    /// <summary>
    /// Same shape as TLoad but for a save request. The two classes differ only in type, and that
    /// type is what lets a subscriber tell the request kinds apart.
    /// </summary>
    public class TSave : CPersistenceData, IDisposable
    {
        #region Constructor & Destructor

        public TSave(ushort hDevice, ushort hFileInstance, RENNELIX.Common.TCLAddressSpec addressSpec, TStream stream)
        {
            _hDevice = hDevice;
            _hFileInstance = hFileInstance;
            _addressSpec = addressSpec;
            _stream = stream;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {

        }
        #endregion

        #region Public Attributes

        public ushort DeviceInstance
        {
            get
            {
                ushort temp = _hDevice;
                return temp;
            }
        }

        public ushort FileInstance
        {
            get
            {
                ushort temp = _hFileInstance;
                return temp;
            }
        }

        public RENNELIX.Common.TCLAddressSpec AddressSpec
        {
            get
            {
                RENNELIX.Common.TCLAddressSpec temp = _addressSpec;
                return temp;
            }
        }

        public TStream Stream
        {
            get
            {
                TStream temp = _stream;
                return temp;
            }
        }
        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected ushort _hDevice;
        protected ushort _hFileInstance;
        protected RENNELIX.Common.TCLAddressSpec _addressSpec;
        protected TStream _stream;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }

    public partial class TDDSFileInstanceObserver : IDisposable
    {
        #region Constructor & Destructor
        /// <summary>
        /// Creates the native observer the stack asks for loads and saves through: its slots call
        /// HandleLoad and HandleSave, and its GC root keeps their delegates.
        /// </summary>
        public unsafe TDDSFileInstanceObserver()
        {
            TFileInstanceObserverDelegates delegates = new TFileInstanceObserverDelegates();
            delegates.Load = new TFileInstanceObserverDelegates.TLoadDelegate(HandleLoad);
            delegates.Save = new TFileInstanceObserverDelegates.TSaveDelegate(HandleSave);
            // Layout in PointerScale units: a slot at 0 set to 0, an int at 4 set to 1, the GC
            // root at 8, the Load pointer at 12 and the Save pointer at 16.
            _iblFileInstanceObserver = (TDDSFileInstanceObserverImpl*)Module1.@new((nuint)(20 * Module1.PointerScale));
            *(nint*)_iblFileInstanceObserver = 0;
            *(int*)((nint)_iblFileInstanceObserver + 4 * Module1.PointerScale) = 1;
            Module1.GcRootCreate((FileInstanceObserverDelegatesGcRoot*)((nint)_iblFileInstanceObserver + 8 * Module1.PointerScale));
            // After the constructor returns, this root is what keeps the delegates reachable for
            // the native function pointers.
            Module1.GcRootSet((FileInstanceObserverDelegatesGcRoot*)((nint)_iblFileInstanceObserver + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblFileInstanceObserver + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.Load);
            *(nint*)((nint)_iblFileInstanceObserver + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.Save);
        }

        /// <summary>
        /// Either path ends in ReleaseNativeObject, releasing the native observer.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                ReleaseNativeObject();
            } else {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling ReleaseNativeObject again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {
            ReleaseNativeObject();
        }

        /// <summary>
        /// Releases the native file instance observer once: clears its slots, frees its GC root
        /// and deletes it. A second call does nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            if (_iblFileInstanceObserver != null) {
                Module1.Reset(_iblFileInstanceObserver);
                // The GC root is inside the block, so it is freed before delete releases the
                // block.
                Module1.GcRootFree((FileInstanceObserverDelegatesGcRoot*)((nint)_iblFileInstanceObserver + 8 * Module1.PointerScale));
                Module1.delete(_iblFileInstanceObserver);
                _iblFileInstanceObserver = null;
            }
        }
        #endregion

        #region Public Attributes
        public event TDDSFileInstanceObserverHandler Event
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // do not lose handlers while the delegate is being combined.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _eventHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _eventHandler -= value;
            }
        }

        /// <summary>
        /// Null while nobody is subscribed. raise_Event then does nothing, and the native caller
        /// still gets status 0.
        /// </summary>
        private TDDSFileInstanceObserverHandler _eventHandler;


        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_Event(CPersistenceData value0)
        {

          TDDSFileInstanceObserverHandler handler = null;
          // Copying to a local means an unsubscribe racing with this call cannot make the field
          // null between the check and the invocation.
          handler = _eventHandler;
          if (handler != null) {
            // Every subscriber runs in order on the calling thread. If one throws, the remaining
            // subscribers are skipped and the exception reaches the Handle method.
            handler(value0);
          }
        }


        #endregion

        #region Public Methods

        public unsafe IBLBase* GetBase()
        {
            if (_iblFileInstanceObserver == null) {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            IBLBase* result = Module1.GetBase(_iblFileInstanceObserver);
            return result;
        }
        #endregion

        #region Protected Attributes

        /// <summary>
        /// Set by the constructor and null after ReleaseNativeObject; GetBase checks it before use.
        /// </summary>
        protected unsafe TDDSFileInstanceObserverImpl* _iblFileInstanceObserver;
        #endregion

        #region Protected Methods

        /// <summary>
        /// Called from native code. The stream is borrowed: the TStream takes a reference of its
        /// own. Returns 0, or 11 when anything throws, a subscriber included.
        /// </summary>
        protected unsafe virtual uint HandleLoad(int hDevice, int hFileInstance, IBLBase* pIAddressSpec, IBLBase* pIStream)
        {
            uint result = 0;
            RENNELIX.Common.TCLAddressSpec addressSpec = null;
            TStream stream = null;
            TLoad load = null;
            try {
                // FromNative runs inside the try, so a bad address spec also gives status 11 and
                // the event is not raised.
                addressSpec = RENNELIX.Common.TCLAddressSpec.FromNative(pIAddressSpec);
                pIStream->AddRef();
                stream = new TStream((IBLStream*)pIStream);
                // The int handles are narrowed by a cast that keeps the low 16 bits. For example,
                // hDevice 65537 becomes DeviceInstance 1, and -1 becomes 65535.
                load = new TLoad((ushort)hDevice, (ushort)hFileInstance, addressSpec, stream);
                // Neither the TLoad nor its stream is disposed here, so their lifetime is left to
                // whoever holds them after the event.
                raise_Event(load);
            } catch (Exception) {
                result = 11u;
            }
            return result;
        }

        /// <summary>
        /// Mirrors HandleLoad but builds a TSave instead of a TLoad.
        /// </summary>
        protected unsafe virtual uint HandleSave(int hDevice, int hFileInstance, IBLBase* pIAddressSpec, IBLBase* pIStream)
        {
            uint result = 0;
            RENNELIX.Common.TCLAddressSpec addressSpec = null;
            TStream stream = null;
            TSave save = null;
            try {
                addressSpec = RENNELIX.Common.TCLAddressSpec.FromNative(pIAddressSpec);
                pIStream->AddRef();
                stream = new TStream((IBLStream*)pIStream);
                save = new TSave((ushort)hDevice, (ushort)hFileInstance, addressSpec, stream);
                raise_Event(save);
            } catch (Exception) {
                result = 11u;
            }
            return result;
        }
        #endregion
        // End Class
    }
}
