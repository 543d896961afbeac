/*
 * Wraps the native device information interface. The constructor gets the interface from the
 * component factory, creates a TCITDeviceInformationNotifier and registers that notifier's base
 * pointer as the listener, and callers subscribe through DeviceInformationNotifier. Dispose(true)
 * first marks the object disposed under the lock on this. It then disposes and drops the notifier,
 * and last it unregisters the listener and releases the interface. Dispose(false) does only the
 * last two steps and leaves both the notifier and the disposed flag alone.
 */
using RENNELIX.Common;
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LiveList
{
    public partial class TDeviceInformation : System.IDisposable
    {
        /// <summary>
        /// Gets the device information interface from the component factory, creates
        /// DeviceInformationNotifier and registers its callback object with the interface.
        /// </summary>
        public unsafe TDeviceInformation()
        {
            this._iblDeviceInformation = TComponentBase.CreateInterface<IBLLLDeviceInformation>((factory, ppInterface) => factory->CreateLLDeviceInformation(ppInterface));
            this._notifier = new TCITDeviceInformationNotifier();
            // _iblBase is kept so RemoveListener can be given the same pointer later; it stays set
            // even after the notifier is dropped.
            this._iblBase = this._notifier.GetBase();
            uint status = this._iblDeviceInformation->AddListener(this._iblBase);
            // A non-zero status becomes a TAPIException carrying it as a TAPIError, and
            // _hasListener stays false.
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            this._hasListener = true;
        }

        public TCITDeviceInformationNotifier DeviceInformationNotifier
        {
            get
            {
                return this._notifier;
            }
        }

        /// <summary>
        /// Comparing flag with flag_true is just a test of _disposed, which is read under the same
        /// lock that DisposeManaged takes to set it. It throws WrongState only after Dispose(true).
        /// </summary>
        private void CheckDisposed()
        {
            bool flag_true = true;
            bool flag = false;
            System.Threading.Monitor.Enter(this);
            flag = this._disposed;
            System.Threading.Monitor.Exit(this);
            if (flag == flag_true)
            {
                throw new TAPIException(TAPIError.WrongState);
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        private void DisposeManaged()
        {
            System.Threading.Monitor.Enter(this);
            this._disposed = true;
            System.Threading.Monitor.Exit(this);

            // The notifier is disposed only if it implements IDisposable, and the field is nulled
            // either way. From then on DeviceInformationNotifier returns null. All of this happens
            // before ReleaseUnmanaged unregisters _iblBase.
            if (this._notifier != null)
            {
                var disposable = _notifier as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                this._notifier = null;
            }

            this.ReleaseUnmanaged();
        }

        /// <summary>
        /// Releases the native side, once: unregisters the listener from the device information
        /// interface, then releases the interface. The notifier is DisposeManaged's.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            if (this._hasListener)
            {
                this._iblDeviceInformation->RemoveListener(this._iblBase);
                this._hasListener = false;
            }
            // Release goes through the IBLBase view of the interface pointer. Nulling the field
            // makes a repeated call skip this step.
            if (this._iblDeviceInformation != null)
            {
                ((IBLBase*)this._iblDeviceInformation)->Release();
                this._iblDeviceInformation = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// _hasListener is true only between a successful AddListener and the matching
        /// RemoveListener.
        /// </summary>
        private bool _hasListener;
        private bool _disposed;

        private unsafe IBLLLDeviceInformation* _iblDeviceInformation;
        private unsafe IBLBase* _iblBase;
        private TCITDeviceInformationNotifier _notifier;
    }
}
