using System;
using System.Collections.Generic;
using RENNELIX.Alarms;
using RENNELIX.Alarms.Interop;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class AlarmTests
    {
        [Fact]
        public void SubscriptionResultsAlarmsAndInfoReportsReachMessageEvent()
        {
            using (var native = new Native())
            using (var alarm = new TCITAlarm())
            {
                var received = new List<CNotififier>();
                alarm.MessageEvent += received.Add;
                // GetBase yields the native callback pointer. Every Module1 call below goes
                // through it.
                var callback = (TIBLAlarmCallback*)alarm.GetBase();
                var errorInfo = new FFErrorInfo(8, 9, 10, "refused").Interface<IBLFFErrorInfo>();
                // The field values are in big-endian wire form. BLOCK_INDEX 01 02 becomes 0x0102,
                // TIME_STAMP ending 01 00 becomes 0x100, and SUBCODE 00 00 10 00 becomes 0x1000.
                // VALUE 3F C0 00 00 is the float 1.5, and UNIT_INDEX 00 2A is 42.
                var alarmRecord = new RecordEnumerator()
                    .Add(6, "BLOCK_INDEX", new byte[] { 0x01, 0x02 })
                    .Add(5, "ALERT_KEY", new byte[] { 9 })
                    .Add(5, "PRIORITY", new byte[] { 3 })
                    .Add(21, "TIME_STAMP", new byte[] { 0, 0, 0, 0, 0, 0, 0x01, 0x00 })
                    .Add(7, "SUBCODE", new byte[] { 0, 0, 0x10, 0 })
                    .Add(8, "VALUE", new byte[] { 0x3F, 0xC0, 0, 0 })
                    .Add(6, "UNIT_INDEX", new byte[] { 0, 0x2A })
                    .Interface<IBLRecordEnumerator>();
                var reportRecord = new RecordEnumerator().Add(8, "PV", new byte[] { 0x3F, 0x80, 0, 0 }).Interface<IBLRecordEnumerator>();

                Module1.OnSubscribe(callback, 1, 11);
                Module1.OnUnSubscribe(callback, 1, 12);
                Module1.OnAcknowledge(callback, 1, 13);
                Module1.OnError(callback, 1, 14, (CL_SUBSCRIPTION_SERVICE)2, errorInfo);
                Module1.OnAlarm(callback, 1, 15, 100, 4, 5, 33, alarmRecord);
                Module1.OnInfoReport(callback, 1, 16, 200, 4, (sbyte*)native.Bytes(0x3F, 0x80, 0, 0), 8, reportRecord);
                // The trend callback gets a null record.
                Module1.OnTrend(callback, 1, 17, 300, 8, null);

                // The trend handler has an empty body: no notification.
                Assert.Equal(new[] { typeof(TOnSubscribe), typeof(TOnUnSubscribe), typeof(TOnAcknowledge), typeof(TOnError), typeof(TOnAlarm), typeof(TOnInfoReport) },
                    received.ConvertAll(m => m.GetType()));
                Assert.Equal(new uint[] { 11, 12, 13, 14, 15, 16 }, received.ConvertAll(m => m.ulID));
                var error = (TOnError)received[3];
                // The native service value 2 comes through unchanged as the managed enum value 2.
                Assert.Equal((E_CL_SUBSCRIPTION_SERVICE)2, error.service);
                Assert.Equal(8, error.nErrorClass);
                Assert.Equal(9, error.nErrorCode);
                Assert.Equal("refused", error.strAddDescr);
                var onAlarm = (TOnAlarm)received[4];
                Assert.Equal(new uint[] { 100, 4, 5 }, new[] { onAlarm.ulIndex, onAlarm.ulEventIndex, onAlarm.ulEventNumber });
                // iFFType comes from the callback argument 33, not from a record field.
                Assert.Equal(33, onAlarm.iFFType);
                Assert.Equal(0x0102u, onAlarm.ulBlockIndex);
                Assert.Equal(9, onAlarm.uchAlertKey);
                Assert.Equal(3, onAlarm.uchPriority);
                Assert.Equal(0x100, onAlarm.TimeStamp);
                Assert.Equal(0x1000u, onAlarm.ulSubcode);
                Assert.Equal(1.5f, onAlarm.fValue);
                // With FF type 33 the VALUE field fills fValue and leaves uchValue at 0. The next
                // test shows type 34 doing the opposite.
                Assert.Equal(0, onAlarm.uchValue);
                Assert.Equal(42, onAlarm.unUnitIndex);
                // The record has no field for the source block index, so it stays 0.
                Assert.Equal(0u, onAlarm.ulSourceBlockIndex);
                var report = (TOnInfoReport)received[5];
                Assert.Equal(200u, report.Index);
                Assert.Equal(8, report.FFType);
                // The info-report data is readable again as the 4 bytes passed in.
                Assert.Equal(new byte[] { 0x3F, 0x80, 0, 0 }, report.Data.ReadByteArray(0, 4));
                // The report's record is exposed with its single PV field.
                Assert.Equal("PV", Assert.Single(report.Record.Fields).name);

                ((IBLBase*)reportRecord)->Release();
                ((IBLBase*)alarmRecord)->Release();
                ((IBLBase*)errorInfo)->Release();
            }
        }

        [Fact]
        public void UnsignedAlarmValueGoesToUchValue()
        {
            using (var alarm = new TCITAlarm())
            {
                var received = new List<CNotififier>();
                alarm.MessageEvent += received.Add;
                // A one-byte VALUE field is given FF type 34 in the call.
                var record = new RecordEnumerator().Add(5, "VALUE", new byte[] { 1 }).Interface<IBLRecordEnumerator>();

                Module1.OnAlarm((TIBLAlarmCallback*)alarm.GetBase(), 1, 15, 100, 4, 5, 34, record);

                var onAlarm = Assert.IsType<TOnAlarm>(Assert.Single(received));
                Assert.Equal(1, onAlarm.uchValue);
                Assert.Equal(0f, onAlarm.fValue);
                ((IBLBase*)record)->Release();
            }
        }

        /// <summary>
        /// A null error info raises no notification. A null alarm record still raises TOnAlarm.
        /// </summary>
        [Fact]
        public void NullErrorInfoAndSubscriberExceptionAreSwallowed()
        {
            using (var alarm = new TCITAlarm())
            {
                var received = new List<CNotififier>();
                alarm.MessageEvent += received.Add;
                var callback = (TIBLAlarmCallback*)alarm.GetBase();

                Module1.OnError(callback, 1, 14, (CL_SUBSCRIPTION_SERVICE)2, null);
                // This second subscriber throws after received.Add has already run. The assertion
                // shows that the exception does not leave the callback.
                alarm.MessageEvent += m => throw new InvalidOperationException();
                Module1.OnAlarm(callback, 1, 15, 100, 4, 5, 33, null);

                Assert.IsType<TOnAlarm>(Assert.Single(received));
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var alarm = new TCITAlarm();
            var received = new List<CNotififier>();
            alarm.MessageEvent += received.Add;
            var callback = (TIBLAlarmCallback*)alarm.GetBase();

            // After Reset the callback object drops every callback, so OnSubscribe raises nothing.
            Module1.Reset(callback);
            Module1.OnSubscribe(callback, 1, 11);
            alarm.Dispose();
            // A second Dispose does not throw.
            alarm.Dispose();

            Assert.Empty(received);
            // After Dispose, GetBase throws TAPIException carrying InvalidPointer.
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => alarm.GetBase()).Error);
        }
    }
}
