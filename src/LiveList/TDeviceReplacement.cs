/*
 * Wraps the native device replacement interface. The constructor gets the interface from the
 * component factory, creates a TCITDeviceReplacementNotifier and registers its base pointer as the
 * listener, and callers subscribe through DeviceReplacementNotifier. Two helpers build
 * TCLAddressSpec values for replaceability checks, one with an IP address and one without.
 * Dispose(true) first marks the object disposed under the lock on this. It then disposes and drops
 * the notifier, and last it unregisters the listener and releases the interface. Dispose(false)
 * does only the last two steps.
 */
using RENNELIX.Common;
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LiveList
{
    public partial class TDeviceReplacement : System.IDisposable
    {
        /// <summary>
        /// Gets the device replacement interface from the component factory, creates
        /// DeviceReplacementNotifier and registers its callback object with the interface.
        /// </summary>
        public unsafe TDeviceReplacement()
        {
            this._iblDeviceReplacement = TComponentBase.CreateInterface<IBLLLDeviceReplacement>((factory, ppInterface) => factory->CreateLLDeviceReplacement(ppInterface));
            this._citDeviceReplacement = new TCITDeviceReplacementNotifier();
            // _iblBase is kept so RemoveListener can be given the same pointer that AddListener
            // gets here.
            this._iblBase = this._citDeviceReplacement.GetBase();
            uint status = this._iblDeviceReplacement->AddListener(this._iblBase);
            // A non-zero status becomes a TAPIException carrying it as a TAPIError, and
            // _hasListener stays false.
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            this._hasListener = true;
        }

        /// <summary>
        /// The device id is always empty here, and the PD tag goes in the fifth position. For
        /// example, (ip, 2, 17, tag) gives TCLAddressSpec("", ip, 2, 17, tag, "").
        /// </summary>
        public TCLAddressSpec NewHSEAddressSpecForIsDeviceReplaceable(string ipAddress, ushort linkID, byte node, string pdTag)
        {
            return new TCLAddressSpec("", ipAddress, linkID, node, pdTag, "");
        }

        /// <summary>
        /// Same as the HSE form, but the IP address is left empty as well.
        /// </summary>
        public TCLAddressSpec NewH1AddressSpecForIsDeviceReplaceable(ushort linkID, byte node, string pdTag)
        {
            return new TCLAddressSpec("", "", linkID, node, pdTag, "");
        }

        public TCITDeviceReplacementNotifier DeviceReplacementNotifier
        {
            get
            {
                return this._citDeviceReplacement;
            }
        }

        /// <summary>
        /// Comparing flag with flag_true is just a test of _disposed, which is read under the lock
        /// DisposeManaged uses. It throws WrongState only after Dispose(true).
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
            // either way, so DeviceReplacementNotifier returns null afterwards. This happens
            // before ReleaseUnmanaged unregisters _iblBase.
            if (this._citDeviceReplacement != null)
            {
                var disposable = _citDeviceReplacement as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                this._citDeviceReplacement = null;
            }

            this.ReleaseUnmanaged();
        }

        /// <summary>
        /// Releases the native side, once: unregisters the listener from the device replacement
        /// interface, then releases the interface. The notifier is DisposeManaged's.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            if (this._hasListener)
            {
                this._iblDeviceReplacement->RemoveListener(this._iblBase);
                this._hasListener = false;
            }
            // Release goes through the IBLBase view of the interface pointer. Nulling the field
            // makes a repeated call skip this step.
            if (this._iblDeviceReplacement != null)
            {
                ((IBLBase*)this._iblDeviceReplacement)->Release();
                this._iblDeviceReplacement = null;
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

        private unsafe IBLLLDeviceReplacement* _iblDeviceReplacement;
        private unsafe IBLBase* _iblBase;
        private TCITDeviceReplacementNotifier _citDeviceReplacement;
    }
}
