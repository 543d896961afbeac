/*
 * Wraps the native H1 assignment interface. The constructor gets the interface from the component
 * factory and registers the H1 callback object of a TCITAssignment as its listener, and
 * notifications then reach callers through the Assignment property. Three helpers build
 * TCLAddressSpec values for H1 requests and leave the IP address and the other strings empty.
 * Dispose(true) first marks the object disposed under the lock on this. It then unregisters the
 * listener, disposes the TCITAssignment and releases the interface, in that order, and each step
 * clears its field so that a repeat does nothing.
 */
using RENNELIX.Common;
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.Assignment
{
    public partial class TAssignmentH1 : System.IDisposable
    {
        /// <summary>
        /// Gets the H1 assignment interface from the component factory, creates the Assignment
        /// notifier and registers its H1 callback object with the interface.
        /// </summary>
        public unsafe TAssignmentH1()
        {
            this._iblAssignmentH1 = TComponentBase.CreateInterface<IBLH1Assignment2>((factory, ppInterface) => factory->CreateH1Assignment(ppInterface));
            this._assignmentH1 = new TCITAssignment();
            // _iblBase keeps this H1 callback pointer because RemoveListener must later be given
            // the same pointer that AddListener got.
            this._iblBase = this._assignmentH1.GetBaseH1();
            uint status = this._iblAssignmentH1->AddListener(this._iblBase);
            // A non-zero status becomes a TAPIException carrying it as a TAPIError. _hasListener
            // is set only after registration succeeds.
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            this._hasListener = true;
        }

        public TCLAddressSpec NewAddressSpecForIsPortPresent(string deviceID, ushort linkID)
        {
            return new TCLAddressSpec(deviceID, "", linkID, 0, "", "");
        }

        /// <summary>
        /// Note the parameter order: linkID comes first here, but deviceID still goes first to
        /// TCLAddressSpec. For example, (5, "D", 12) gives TCLAddressSpec("D", "", 5, 12, "", "").
        /// </summary>
        public TCLAddressSpec NewAddressSpecForIsDevicePresent(ushort linkID, string deviceID, byte node)
        {
            return new TCLAddressSpec(deviceID, "", linkID, node, "", "");
        }

        /// <summary>
        /// Builds the same spec as NewAddressSpecForIsPortPresent, with node 0.
        /// </summary>
        public TCLAddressSpec NewAddressSpecForClearAssignDevice(string deviceID, ushort linkID)
        {
            return new TCLAddressSpec(deviceID, "", linkID, 0, "", "");
        }

        /// <summary>
        /// Reads _disposed under the same lock on this that DisposeManaged takes to set it. It
        /// throws WrongState only after Dispose(true) has run, since Dispose(false) never sets the
        /// flag.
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

        public TCITAssignment Assignment
        {
            get
            {
                return this._assignmentH1;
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
                this.ReleaseUnmanaged();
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
        /// Releases what the H1 assignment holds, once: unregisters its listener from the H1
        /// assignment interface, disposes the TCITAssignment, then releases the interface.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            // Unregistering comes first because the interface still holds _iblBase, and that
            // pointer came from the TCITAssignment that is disposed next.
            if (this._hasListener)
            {
                this._iblAssignmentH1->RemoveListener(this._iblBase);
                this._hasListener = false;
            }
            if (this._assignmentH1 != null)
            {
                this._assignmentH1.Dispose();
                this._assignmentH1 = null;
            }
            if (this._iblAssignmentH1 != null)
            {
                ((IBLBase*)this._iblAssignmentH1)->Release();
                this._iblAssignmentH1 = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private TCITAssignment _assignmentH1;
        private unsafe IBLBase* _iblBase;
        private bool _hasListener;
        private bool _disposed;

        private unsafe IBLH1Assignment2* _iblAssignmentH1;
    }
}
