namespace RENNELIX.Alarms
{
    using RENNELIX.Alarms.Interop;
    using RENNELIX.Common;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using a;

    public partial class TCITAlarm : IDisposable
    {
        private TAlarmHandler _MessageEvent;
        /// <summary>
        /// Native observer pointer; GetBase refuses to use it once it is null.
        /// </summary>
        private unsafe TIBLAlarmCallback* _iblAlarmObserver;

        private void Destroy()
        {
            this.ReleaseNative();
        }

        /// <summary>
        /// Releases the native alarm callback object once: clears its slots, frees its GC root and
        /// deletes it. A second call does nothing.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (this._iblAlarmObserver != null)
            {
                Module1.Reset(this._iblAlarmObserver);
                Module1.GcRootFree((px*)((nint)this._iblAlarmObserver + 8 * Module1.PointerScale));
                Module1.delete(this._iblAlarmObserver);
                this._iblAlarmObserver = null;
            }
        }

        public unsafe IBLBase* GetBase()
        {
            // Throws instead of passing a null pointer to native code.
            if (this._iblAlarmObserver == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            IBLBase* blPtr = Module1.GetBase(this._iblAlarmObserver);
            return blPtr;
        }

        public void Notify(CNotififier message)
        {
            this.raise_MessageEvent(message);
        }

        public event TAlarmHandler MessageEvent
        {
            // Synchronized add and remove lock on this instance, so concurrent subscribers do not
            // lose each other's handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._MessageEvent = (TAlarmHandler)Delegate.Combine(this._MessageEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._MessageEvent = (TAlarmHandler)Delegate.Remove(this._MessageEvent, value);
            }
        }

        [SpecialName]
        protected void raise_MessageEvent(CNotififier value0)
        {
            TAlarmHandler messageEvent = null;

            // Reads the field once into a local so a concurrent unsubscribe cannot make it null
            // between the check and the call.
            messageEvent = this._MessageEvent;

            if (messageEvent != null)
            {
                messageEvent(value0);
            }
        }

        /// <summary>
        /// Any exception from construction or from a handler is swallowed, so it never propagates
        /// back to the native caller that invoked this callback.
        /// </summary>
        protected virtual void HandleOnSubscribe(uint hCLHandle, uint ulID)
        {
            TOnSubscribe message = null;
            try
            {
                message = new TOnSubscribe(hCLHandle, ulID);
                this.Notify(message);
            }
            catch (Exception)
            {
            }
        }

        protected virtual void HandleOnUnSubscribe(uint hCLHandle, uint ulID)
        {
            TOnUnSubscribe message = null;
            try
            {
                message = new TOnUnSubscribe(hCLHandle, ulID);
                this.Notify(message);
            }
            catch (Exception)
            {
            }
        }

        protected virtual void HandleOnAcknowledge(uint hCLHandle, uint ulID)
        {
            TOnAcknowledge message = null;
            try
            {
                message = new TOnAcknowledge(hCLHandle, ulID);
                this.Notify(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The body is empty, so trend callbacks raise no event.
        /// </summary>
        protected virtual unsafe void HandleOnTrend(uint hCLHandle, uint ulID, uint ulIndex, int iFFType, IBLRecordEnumerator* pEnum)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Native resources are released on both paths; only the explicit path goes through
        /// Destroy.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
            else
            {
                this.ReleaseNative();
            }
        }
    }

}
