/*
 * Wraps the native clear interface. The constructor gets the interface from the component factory,
 * creates a TCITClear and registers that object's IBLBase pointer as the listener, so clear
 * results arrive as events on ClearEventNotifier. Four helpers build TCLAddressSpec values for
 * clear requests; they differ in which of the IP address, link and node they fill. Dispose(true)
 * first marks the object disposed under the lock on this. It then unregisters the listener,
 * disposes the TCITClear (which deletes its native callback block) and releases the interface.
 */
using RENNELIX.Common;
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.Clear
{
    public partial class TClear : IDisposable
    {
        /// <summary>
        /// Gets the clear interface from the component factory, creates ClearEventNotifier and
        /// registers its callback object with the interface.
        /// </summary>
        public unsafe TClear()
        {
            this._iblClear = TComponentBase.CreateInterface<IBLLLClear>((factory, ppInterface) => factory->CreateLLClear(ppInterface));
            this._clear = new TCITClear();
            // _iblBase is kept for the matching RemoveListener call, which must get the same
            // pointer that AddListener got.
            this._iblBase = this._clear.GetBase();
            uint status = this._iblClear->AddListener(this._iblBase);
            // A non-zero status becomes a TAPIException carrying it as a TAPIError, and
            // _hasListener stays false.
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            this._hasListener = true;
        }

        public TCITClear ClearEventNotifier
        {
            get
            {
                return this._clear;
            }
        }

        /// <summary>
        /// Link and node are 0 here. The HSE device, port and HSE H1 forms carry the IP address,
        /// and NewH1AddressSpecH1Device leaves it empty. For example, NewAddressSpecPort(ip, id, 4)
        /// gives TCLAddressSpec(id, ip, 4, 0, "", "").
        /// </summary>
        public TCLAddressSpec NewAddressSpecHSEDevice(string ipAddress, string deviceID)
        {
            return new TCLAddressSpec(deviceID, ipAddress, 0, 0, "", "");
        }

        public TCLAddressSpec NewAddressSpecPort(string ipAddress, string deviceID, ushort linkID)
        {
            return new TCLAddressSpec(deviceID, ipAddress, linkID, 0, "", "");
        }
        public TCLAddressSpec NewHSEAddressSpecH1Device(string ipAddress, string deviceID, ushort linkID, byte node)
        {
            return new TCLAddressSpec(deviceID, ipAddress, linkID, node, "", "");
        }
        public TCLAddressSpec NewH1AddressSpecH1Device(string deviceID, ushort linkID, byte node)
        {
            return new TCLAddressSpec(deviceID, "", linkID, node, "", "");
        }

        /// <summary>
        /// Reads _disposed under the lock on this that DisposeManaged also takes, and throws
        /// WrongState once Dispose(true) has run.
        /// </summary>
        private void CheckDisposed()
        {
            bool disposed = false;
            System.Threading.Monitor.Enter(this);
            disposed = this._disposed;
            System.Threading.Monitor.Exit(this);
            if (disposed)
            {
                throw new TAPIException(TAPIError.WrongState);
            }
        }

        /// <summary>
        /// Dispose(false) skips the disposed flag, so CheckDisposed still passes afterwards.
        /// </summary>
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
            this.ReleaseUnmanaged();
        }

        /// <summary>
        /// Releases what the clear component holds, once: unregisters its listener from the clear
        /// interface, disposes the TCITClear, then releases the interface.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            // Unregistering comes first because TCITClear.Dispose deletes the native block that
            // _iblBase points into, and the interface must not keep a pointer to it.
            if (this._hasListener)
            {
                this._iblClear->RemoveListener(this._iblBase);
                this._hasListener = false;
            }
            if (this._clear != null)
            {
                this._clear.Dispose();
                this._clear = null;
            }
            if (this._iblClear != null)
            {
                ((IBLBase*)this._iblClear)->Release();
                this._iblClear = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private TCITClear _clear;
        private unsafe IBLBase* _iblBase;
        private bool _hasListener;
        private bool _disposed;

        protected unsafe IBLLLClear* _iblClear;
    }
}
