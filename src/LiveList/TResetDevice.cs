/*
 * Wraps the native reset interface. The constructor gets it from the component factory and
 * registers a TCITResetDevice notifier as its listener; the notifier's MessageEvent carries
 * completion and error replies. Dispose(true) marks the object disposed under the instance lock,
 * then unregisters the notifier, disposes it and releases the interface. Dispose(false) does the
 * release steps without setting the flag.
 */
using System;
using System.Threading;
using libde4fffdlnagdll;
using RENNELIX.Common;

namespace RENNELIX.LiveList
{
    /// <summary>
    /// Represents methods provided by the interface 'RENNELIX::IBLResetDevice'.
    /// </summary> 
    public partial class TResetDevice : IDisposable
    {
        // Private member variables for this class
        private Boolean _hasListener = false;
        /// <summary>
        /// Read and written only under the instance lock; CheckDisposed throws WrongState once it
        /// is true.
        /// </summary>
        Boolean _disposed = false;
        unsafe protected IBLResetDevice *_iblResetDevice = null;

        protected TCITResetDevice _citresetdevice = null;

        /// <summary>
        /// Gets the reset interface from the component factory, creates CitResetDevice and
        /// registers its callback object with the interface.
        /// </summary>
        unsafe public TResetDevice()
        {
            _iblResetDevice = TComponentBase.CreateInterface<IBLResetDevice>((factory, ppInterface) => factory->CreateResetDevice(ppInterface));
            _citresetdevice = new TCITResetDevice();
            uint status = _iblResetDevice->AddListener(_citresetdevice.GetBase());
            // A nonzero status is thrown as TAPIException; _hasListener stays false, so teardown
            // would not call RemoveListener.
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            _hasListener = true;
        }

        private void DisposeOwn()
        {
            Monitor.Enter(this);
            _disposed = true;
            Monitor.Exit(this);
            DisposeProperties();
        }

        /// <summary>
        /// Releases what the reset component holds, once: unregisters its notifier from the reset
        /// interface, disposes the notifier, then releases the interface.
        /// </summary>
        unsafe private void DisposeProperties()
        {
            if (_hasListener)
            {
                // Must run before the notifier is disposed, because GetBase throws InvalidPointer
                // once the notifier's native object is gone.
                _iblResetDevice->RemoveListener(_citresetdevice.GetBase());
                _hasListener = false;
            }
            if (_citresetdevice != null)
            {
                _citresetdevice.Dispose();
                _citresetdevice = null;
            }
            if (_iblResetDevice != null)
            {
                ((IBLBase *)(_iblResetDevice))->Release();
                _iblResetDevice = null;
            }
        }

        public TCITResetDevice CitResetDevice
        {
            get
            {
                TCITResetDevice ret = _citresetdevice;
                return ret;
            }
        }


        public TCLAddressSpec NewAddressSpecForResetDevice(UInt16 linkID, byte node)
        {
            TCLAddressSpec ret = null;
            ret = null;

            // Only the link ID and node are set; all four text fields of the address are empty.
            ret = new TCLAddressSpec("", "", linkID, node, "", "");

            return ret;
        }

        private void CheckDisposed()
        {
            Boolean dispState;
            Boolean checkNot = true;

            Monitor.Enter(this);
            dispState = _disposed;
            Monitor.Exit(this);

            // Throws when the flag is true, for example after Dispose(true); after Dispose(false)
            // alone the flag stays false.
            if (dispState == checkNot)
                throw new TAPIException(TAPIError.WrongState);
        }

        #region IDisposable Members

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                DisposeOwn();
            }
            else
            {
                DisposeProperties();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
