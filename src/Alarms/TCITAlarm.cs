/*
 * Bridges alarm callbacks from the native stack into managed notifications. The constructor builds
 * a native callback block whose function slots point at delegates bound to the Handle methods.
 * When the stack calls one of them, the handler wraps its arguments in a CNotififier subclass and
 * hands it through Notify to the MessageEvent subscribers. HandleOnAlarm and HandleOnInfoReport
 * first read the native record enumerator through TRecord, and HandleOnAlarm also decodes the wire
 * values with a TFFConverter. Dispose frees the block, and after that GetBase throws.
 */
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
        /// <summary>
        /// Invocation list for MessageEvent; it is changed only under the instance lock, in add and
        /// remove.
        /// </summary>
        private TAlarmHandler _MessageEvent;
        /// <summary>
        /// Native callback block owned by this object; it is null once ReleaseNative has run, which
        /// GetBase checks.
        /// </summary>
        private unsafe TIBLAlarmCallback* _iblAlarmObserver;

        /// <summary>
        /// Creates the native alarm callback object that the stack reports through: one slot per
        /// TAlarmDelegates field, each calling the Handle method of its name, and its GC root keeps
        /// their delegates.
        /// </summary>
        public unsafe TCITAlarm()
        {
            // Each delegate is bound to this instance through a virtual method, so a subclass's
            // overrides of the Handle methods are the ones the stack ends up calling.
            TAlarmDelegates delegates = new TAlarmDelegates();
            delegates.OnSubscribe = new TAlarmDelegates.TOnSubscribeDelegate(this.HandleOnSubscribe);
            delegates.OnUnSubscribe = new TAlarmDelegates.TOnUnSubscribeDelegate(this.HandleOnUnSubscribe);
            delegates.OnAcknowledge = new TAlarmDelegates.TOnAcknowledgeDelegate(this.HandleOnAcknowledge);
            delegates.OnError = new TAlarmDelegates.TOnErrorDelegate(this.HandleOnError);
            delegates.OnAlarm = new TAlarmDelegates.TOnAlarmDelegate(this.HandleOnAlarm);
            delegates.OnInfoReport = new TAlarmDelegates.TOnInfoReportDelegate(this.HandleOnInfoReport);
            delegates.OnTrend = new TAlarmDelegates.TOnTrendDelegate(this.HandleOnTrend);
            // Allocates 40 * PointerScale bytes, used as ten slots 4 * PointerScale apart. Offset
            // 0 is set to zero and offset 4 to 1, offset 8 holds the GC root, and offsets 12
            // through 36 hold the seven function pointers in TAlarmDelegates field order.
            this._iblAlarmObserver = (TIBLAlarmCallback*)Module1.@new((nuint)(40 * Module1.PointerScale));
            *(nint*)this._iblAlarmObserver = 0;
            *(int*)((nint)this._iblAlarmObserver + 4 * Module1.PointerScale) = 1;
            // The root has to exist before GcRootSet stores the delegates in it. Because it lives
            // inside the block, it must be freed before the block is deleted.
            // Marshal.GetFunctionPointerForDelegate does not keep a delegate alive; this root
            // does, so no slot points at a collected delegate.
            Module1.GcRootCreate((AlarmDelegatesGcRoot*)((nint)this._iblAlarmObserver + 8 * Module1.PointerScale));
            Module1.GcRootSet((AlarmDelegatesGcRoot*)((nint)this._iblAlarmObserver + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)this._iblAlarmObserver + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnSubscribe);
            *(nint*)((nint)this._iblAlarmObserver + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnUnSubscribe);
            *(nint*)((nint)this._iblAlarmObserver + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnAcknowledge);
            *(nint*)((nint)this._iblAlarmObserver + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnError);
            *(nint*)((nint)this._iblAlarmObserver + 28 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnAlarm);
            *(nint*)((nint)this._iblAlarmObserver + 32 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnInfoReport);
            *(nint*)((nint)this._iblAlarmObserver + 36 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnTrend);
        }

        /// <summary>
        /// Runs on the disposing path only; the other path in Dispose calls ReleaseNative directly.
        /// </summary>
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
                // The slots are cleared before the GC root is freed, so the block never holds a
                // pointer to a delegate that nothing roots any more.
                Module1.Reset(this._iblAlarmObserver);
                Module1.GcRootFree((AlarmDelegatesGcRoot*)((nint)this._iblAlarmObserver + 8 * Module1.PointerScale));
                Module1.delete(this._iblAlarmObserver);
                // Setting the field to null also makes GetBase throw from here on.
                this._iblAlarmObserver = null;
            }
        }

        /// <summary>
        /// Returns what Module1.GetBase yields for the callback block; once the block has been
        /// released it throws TAPIException with InvalidPointer instead.
        /// </summary>
        public unsafe IBLBase* GetBase()
        {
            if (this._iblAlarmObserver == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }
            return Module1.GetBase(this._iblAlarmObserver);
        }

        /// <summary>
        /// Raises MessageEvent synchronously. For the Handle methods this means subscribers run on
        /// whatever thread the native stack calls back on.
        /// </summary>
        public void Notify(CNotififier message)
        {
            this.raise_MessageEvent(message);
        }

        public event TAlarmHandler MessageEvent
        {
            // Synchronized locks this instance during add and remove, so concurrent subscriptions
            // don't lose each other's changes. Delegate.Combine and Delegate.Remove build new
            // lists rather than altering the old one.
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
            // The field is copied to a local first, so a handler removed on another thread between
            // the null check and the call cannot turn the call into a call on null.
            TAlarmHandler messageEvent = this._MessageEvent;

            if (messageEvent != null)
            {
                messageEvent(value0);
            }
        }

        /// <summary>
        /// The empty catch stops any exception, including one thrown by a MessageEvent subscriber,
        /// from propagating back into the native caller. Every Handle method below does the same.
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
        /// The native service is cast to E_CL_SUBSCRIPTION_SERVICE.
        /// </summary>
        protected virtual unsafe void HandleOnError(uint hCLHandle, uint ulID, CL_SUBSCRIPTION_SERVICE uchService, IBLFFErrorInfo* pErrorInfo)
        {
            TErrorInfo errorInfo = null;
            TOnError message = null;
            try
            {
                // If reading pErrorInfo or building the message throws, the catch drops the error
                // and no TOnError is sent.
                errorInfo = new TErrorInfo(pErrorInfo);
                message = new TOnError(hCLHandle, ulID, (E_CL_SUBSCRIPTION_SERVICE)uchService, errorInfo.ErrorClass, errorInfo.ErrorCode, errorInfo.AdditionalCode, errorInfo.AdditionalDescription);
                this.Notify(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the fields of the alarm record by name; their values come in wire form and are
        /// unmarshalled by their FF type through a converter. VALUE goes to fValue when it is
        /// floating point, else to uchValue. Fields the record lacks stay 0.
        /// </summary>
        protected virtual unsafe void HandleOnAlarm(uint hCLHandle, uint ulID, uint ulIndex, uint ulEventIndex, uint ulEventNumber, int iFFType, IBLRecordEnumerator* pEventEnum)
        {
            uint blockIndex = 0;
            byte alertKey = 0;
            byte standardType = 0;
            byte mfrType = 0;
            byte messageType = 0;
            byte priority = 0;
            long timeStamp = 0;
            uint subcode = 0;
            byte uchValue = 0;
            float fValue = 0;
            uint relativeIndex = 0;
            ushort unitIndex = 0;
            ushort staticRevision = 0;
            uint sourceBlockIndex = 0;
            RENNELIX.FFConverter.TRecord record = null;
            TOnAlarm message = null;
            try
            {
                // A null enumerator gives an empty record, so every field stays 0 and a TOnAlarm
                // carrying only the call arguments is still sent.
                record = new RENNELIX.FFConverter.TRecord(pEventEnum);
                // The converter is disposed when the loop ends. Every value has been copied into a
                // local by then, so TOnAlarm never touches the converter.
                using (RENNELIX.FFConverter.TFFConverter converter = new RENNELIX.FFConverter.TFFConverter())
                {
                    RENNELIX.FFConverter.TFFUnMarshal unmarshaller = converter.UnMarshal;
                    foreach (RENNELIX.FFConverter.TRecordField field in record.Fields)
                    {
                        // Names not listed are ignored. If a name repeats, the later field
                        // overwrites the earlier value.
                        switch (field.name)
                        {
                            case "BLOCK_INDEX":
                                blockIndex = ReadUnsigned(unmarshaller, field);
                                break;
                            case "ALERT_KEY":
                                // In the default unchecked context the narrowing casts keep only
                                // the low bits. For example, an ALERT_KEY read as Unsigned16
                                // 0x0105 becomes 0x05.
                                alertKey = (byte)ReadUnsigned(unmarshaller, field);
                                break;
                            case "STANDARD_TYPE":
                                standardType = (byte)ReadUnsigned(unmarshaller, field);
                                break;
                            case "MFR_TYPE":
                                mfrType = (byte)ReadUnsigned(unmarshaller, field);
                                break;
                            case "MESSAGE_TYPE":
                                messageType = (byte)ReadUnsigned(unmarshaller, field);
                                break;
                            case "PRIORITY":
                                priority = (byte)ReadUnsigned(unmarshaller, field);
                                break;
                            case "TIME_STAMP":
                                // The result of ReadTimeValue is cast to long; no unit conversion
                                // is applied here.
                                timeStamp = (long)field.data.ReadTimeValue(unmarshaller, 0);
                                break;
                            case "SUBCODE":
                                subcode = ReadUnsigned(unmarshaller, field);
                                break;
                            case "VALUE":
                                // FF type 8 is floating point.
                                if (field.iFFType == 8)
                                {
                                    fValue = field.data.ReadFloatingPoint(unmarshaller, 0);
                                }
                                else
                                {
                                    uchValue = (byte)ReadUnsigned(unmarshaller, field);
                                }
                                break;
                            case "RELATIVE_INDEX":
                                relativeIndex = ReadUnsigned(unmarshaller, field);
                                break;
                            case "UNIT_INDEX":
                                unitIndex = (ushort)ReadUnsigned(unmarshaller, field);
                                break;
                            case "STATIC_REVISION":
                                staticRevision = (ushort)ReadUnsigned(unmarshaller, field);
                                break;
                            case "SOURCE_BLOCK_INDEX":
                                sourceBlockIndex = ReadUnsigned(unmarshaller, field);
                                break;
                        }
                    }
                }
                // The callback's own arguments pass through unchanged; the rest are the decoded
                // record values.
                message = new TOnAlarm(hCLHandle, ulID, ulIndex, ulEventIndex, ulEventNumber, iFFType, blockIndex, alertKey, standardType, mfrType, messageType, priority, timeStamp, subcode, uchValue, fValue, relativeIndex, unitIndex, staticRevision, sourceBlockIndex);
                this.Notify(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An unsigned field of the alarm record by its FF type: 5 Unsigned8, 6 Unsigned16, else
        /// Unsigned32.
        /// </summary>
        private static uint ReadUnsigned(RENNELIX.FFConverter.TFFUnMarshal unmarshaller, RENNELIX.FFConverter.TRecordField field)
        {
            // A field with an unexpected type is read as Unsigned32 rather than rejected. The 8-
            // and 16-bit results widen to uint, so an Unsigned8 value of 200 returns 200.
            switch (field.iFFType)
            {
                case 5:
                    return field.data.ReadUnsigned8(unmarshaller, 0);
                case 6:
                    return field.data.ReadUnsigned16(unmarshaller, 0);
                default:
                    return field.data.ReadUnsigned32(unmarshaller, 0);
            }
        }

        /// <summary>
        /// The data keeps its ulLen bytes as received; the record lists the fields of the reported
        /// value.
        /// </summary>
        protected virtual unsafe void HandleOnInfoReport(uint hCLHandle, uint ulID, uint ulIndex, uint ulLen, sbyte* pszData, int iFFType, IBLRecordEnumerator* pEnum)
        {
            TDataBuffer data = null;
            RENNELIX.FFConverter.TRecord record = null;
            TOnInfoReport message = null;
            try
            {
                // A null pEnum gives an empty record, which is still delivered in the
                // TOnInfoReport.
                data = new TDataBuffer((IntPtr)pszData, ulLen);
                record = new RENNELIX.FFConverter.TRecord(pEnum);
                message = new TOnInfoReport(hCLHandle, ulID, ulIndex, data, iFFType, record);
                this.Notify(message);
            }
            catch (Exception)
            {
            }
        }

        protected virtual unsafe void HandleOnTrend(uint hCLHandle, uint ulID, uint ulIndex, int iFFType, IBLRecordEnumerator* pEnum)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// After Dispose, GetBase throws; MessageEvent subscriptions are left in place.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in ReleaseNative, the disposing one through Destroy, so a call
            // with false still frees the native block.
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
