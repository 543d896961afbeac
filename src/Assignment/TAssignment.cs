using RENNELIX.CommLayer;
using RENNELIX.Common;
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.Assignment
{
    public partial class TAssignment : System.IDisposable
    {
        /// <summary>
        /// Gets the assignment interface from the component factory, creates the Assignment
        /// notifier and registers its callback object with the interface.
        /// </summary>
        public unsafe TAssignment()
        {
            this._iblAssignment = TComponentBase.CreateInterface<IBLLLAssignment>((factory, ppInterface) => factory->CreateLLAssignment(ppInterface));
            this._assignment = new TCITAssignment();
            this._iblBase = this._assignment.GetBase();
            uint status = this._iblAssignment->AddListener(this._iblBase);
            if (status != 0)
            {
                throw new TAPIException((TAPIError)status);
            }
            this._hasListener = true;
        }

        /// <summary>
        /// Wires a communication layer into both this wrapper and the inner assignment object and
        /// subscribes to its messages. Calling it twice without removing first subscribes the
        /// handler twice.
        /// </summary>
        public void AddCommLayerInternal(TCommLayer commLayer)
        {
            this._commlayer = commLayer;
            this._assignment.Commlayer = commLayer;
            this._commlayer.CommLayer.MessageEvent += new CommLayer.TCITCommunicationHandler(this.CommLayerMessageHandler);
        }

        /// <summary>
        /// Undo of AddCommLayerInternal. It must run before _commlayer is nulled, since
        /// unsubscribing goes through it; with no layer attached there is nothing to unsubscribe.
        /// </summary>
        public void RemoveCommLayerInternal()
        {
            // A new delegate over the same method and target compares equal, so this removes the
            // handler added earlier.
            if (this._commlayer != null)
            {
                this._commlayer.CommLayer.MessageEvent -= new CommLayer.TCITCommunicationHandler(this.CommLayerMessageHandler);
            }
            this.RemoveListener();
            this._commlayer = null;
            this._assignment.Commlayer = null;
        }

        /// <summary>
        /// Handler of the comm layer's MessageEvent: passes a comm layer's clear-device response
        /// and error response on to the assignment's subscribers, as TClearDevice and
        /// TCommLayerErrorResponse. Other comm layer messages are not the assignment's.
        /// </summary>
        private void CommLayerMessageHandler(CommLayer.CNotififier notification)
        {
            if (notification is TAssignmentClearDevice)
            {
                this._assignment.Notify(new TClearDevice(notification.handle, notification.invokeId));
            }
            else if (notification is CommLayer.TErrorResponse)
            {
                CommLayer.TErrorResponse error = (CommLayer.TErrorResponse)notification;
                this._assignment.Notify(new TCommLayerErrorResponse(error.handle, error.invokeId, error.IPAddress, error.FDAAddress, error.CommRef, error.Service, error.ErrorClass, error.ErrorCode, error.AdditionalCode, error.AdditionalDescription));
            }
        }

        /// <summary>
        /// Unregisters the assignment's listener from the assignment interface, once.
        /// </summary>
        private unsafe void RemoveListener()
        {
            if (this._hasListener)
            {
                this._iblAssignment->RemoveListener(this._iblBase);
                this._hasListener = false;
            }
        }

        /// <summary>
        /// Releases what the assignment holds, once: unregisters its listener, disposes the
        /// TCITAssignment, then releases the assignment interfaces.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            this.RemoveListener();
            if (this._assignment != null)
            {
                this._assignment.Dispose();
                this._assignment = null;
            }
            if (this._iblAssignment5 != null)
            {
                ((IBLBase*)this._iblAssignment5)->Release();
                this._iblAssignment5 = null;
            }
            if (this._iblAssignment3 != null)
            {
                ((IBLBase*)this._iblAssignment3)->Release();
                this._iblAssignment3 = null;
            }
            if (this._iblAssignment2 != null)
            {
                ((IBLBase*)this._iblAssignment2)->Release();
                this._iblAssignment2 = null;
            }
            if (this._iblAssignment != null)
            {
                ((IBLBase*)this._iblAssignment)->Release();
                this._iblAssignment = null;
            }
        }

        /// <summary>
        /// Throws WrongState once Dispose has run. The flag is read under the same lock Dispose
        /// takes, so a call racing with Dispose either sees the flag or runs before it is set.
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
                return this._assignment;
            }
        }

        /// <summary>
        /// With disposing true the flag is set first and then native cleanup runs; from a finalizer
        /// only native cleanup runs, as the lock and managed objects must not be touched there.
        /// </summary>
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

        /// <summary>
        /// The flag is set before cleanup so that CheckDisposed rejects new calls while resources
        /// are being released.
        /// </summary>
        private void DisposeManaged()
        {
            System.Threading.Monitor.Enter(this);
            this._disposed = true;
            System.Threading.Monitor.Exit(this);
            this.ReleaseUnmanaged();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private TCITAssignment _assignment;
        private unsafe IBLBase* _iblBase;
        private bool _hasListener;
        private bool _disposed;
        private TCommLayer _commlayer;

        protected unsafe IBLLLAssignment* _iblAssignment;

        protected unsafe IBLLLAssignment2* _iblAssignment2;

        protected unsafe IBLLLAssignment3* _iblAssignment3;

        protected unsafe IBLLLAssignment5* _iblAssignment5;
    }
}
