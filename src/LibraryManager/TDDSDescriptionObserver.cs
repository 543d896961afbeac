using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public partial class TDDSDescriptionObserver : IDisposable
    {
        public event TDDSDescriptionObserverHandler UpdateEvent;

        protected unsafe TDescriptionObserverImpl* _iblDescriptionObserver;

        /// <summary>
        /// The handler is copied to a local first so that a subscriber removed between the check
        /// and the call cannot cause a null invocation.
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
        /// Throws instead of returning null once the native observer is missing or already
        /// released.
        /// </summary>
        public unsafe IBLBase* GetBase()
        {
            if (_iblDescriptionObserver == null)
                throw new TAPIException(TAPIError.InvalidPointer);

            IBLBase* pbaseRet = ((IBLBase*)_iblDescriptionObserver);
            return pbaseRet;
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
