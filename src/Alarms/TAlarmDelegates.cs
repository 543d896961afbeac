/*
 * Holds one delegate per kind of alarm callback. Their signatures carry raw native pointers so
 * that they can be turned into function pointers for the native stack. TCITAlarm fills every field
 * and roots the whole instance, so the delegates live as long as their pointers.
 */
namespace RENNELIX.Alarms
{
    using RENNELIX.Alarms.Interop;
    using RENNELIX.Common;

    internal class TAlarmDelegates
    {
        public TOnSubscribeDelegate OnSubscribe;
        public TOnUnSubscribeDelegate OnUnSubscribe;
        public TOnAcknowledgeDelegate OnAcknowledge;
        public TOnErrorDelegate OnError;
        public TOnAlarmDelegate OnAlarm;
        public TOnInfoReportDelegate OnInfoReport;
        public TOnTrendDelegate OnTrend;

        /// <summary>
        /// None of these delegate types has an UnmanagedFunctionPointer attribute, so their
        /// marshalled pointers use the platform's default calling convention.
        /// </summary>
        public delegate void TOnAcknowledgeDelegate(uint hCLHandle, uint ulID);

        public unsafe delegate void TOnAlarmDelegate(uint hCLHandle, uint ulID, uint ulIndex, uint ulEventIndex, uint ulEventNumber, int iFFType, IBLRecordEnumerator* pEventEnum);

        public unsafe delegate void TOnErrorDelegate(uint hCLHandle, uint ulID, CL_SUBSCRIPTION_SERVICE uchService, IBLFFErrorInfo* pErrorInfo);

        public unsafe delegate void TOnInfoReportDelegate(uint hCLHandle, uint ulID, uint ulIndex, uint ulLen, sbyte* pszData, int iFFType, IBLRecordEnumerator* pEnum);

        public delegate void TOnSubscribeDelegate(uint hCLHandle, uint ulID);

        public unsafe delegate void TOnTrendDelegate(uint hCLHandle, uint ulID, uint ulIndex, int iFFType, IBLRecordEnumerator* pEnum);

        public delegate void TOnUnSubscribeDelegate(uint hCLHandle, uint ulID);
    }
}
