/*
 * Fires every native H1 communication-layer callback at a TH1CommLayerNotifier and checks the
 * H1CommLayerNotificationEvent it raises, one event per call. The native property objects,
 * enumerators and error info are test doubles, released after the assertions. Further tests show
 * four things. A tag reply without properties still raises a failed TFindTagResponse. Null
 * live-list and error pointers raise nothing. A throwing subscriber does not escape the callback.
 * A reset or disposed notifier stays silent.
 */
using System;
using System.Collections.Generic;
using RENNELIX.CommLayerH1;
using RENNELIX.Common;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class H1CommLayerTests
    {
        [Fact]
        public void EveryCallbackReachesTheEventWithItsResponseType()
        {
            // Native's strings and byte buffers must live until the callbacks have run, so it is
            // disposed last.
            using (var native = new Native())
            using (var notifier = new TH1CommLayerNotifier())
            {
                var received = new List<TH1CommLayerEvent>();
                notifier.H1CommLayerNotificationEvent += received.Add;
                var callback = (TH1CommLayerCBImpl*)notifier.GetBase();
                var device1 = new TCLAddressSpec("DEV-1", "", 0x1000, 20, "FT101", "").ToNative();
                var device2 = new TCLAddressSpec("DEV-2", "", 0x1000, 21, "FT102", "").ToNative();
                // Two identified devices that share link 0x1000 and differ in DeviceID, node and
                // tag.
                var devices = new Enumerator((nint)device1, (nint)device2).Interface<IBLEnumerator>();
                var liveList = new H1LiveListProperties(4, 22, (E_LIVELIST_H1_DEVICE_STATE)1).Interface<IBLBase>();
                var errorInfo = new FFErrorInfo(1, 2, 3, "busy").Interface<IBLFFErrorInfo>();
                var od = new RecordEnumerator().Add(6, "INDEX", new byte[] { 0x01, 0x00 }).Interface<IBLRecordEnumerator>();
                // Query type 0, then DeviceID "DEV-1", node 20, VFD reference 0x55, OD version 3,
                // object index 1000 and selectors 7 and 8, all read back from the
                // TFindTagResponse.
                var tagReply = new H1TagReplyProperties((H1CL_QUERY_TYPE)0, "DEV-1", 20, 0x55, 3, 1000, 7, 8).Interface<IBLBase>();

                // Fifteen callbacks, all with handle 4 except OnLiveListChanged, whose handle 4
                // comes from the live-list properties instead.
                Module1.OnAssignDevice(callback, 4, 1);
                Module1.OnClearDevice(callback, 4, 2);
                Module1.OnOpenConnection(callback, 4, 3, 30);
                Module1.OnCloseConnection(callback, 4, 4);
                Module1.OnConnectionLost(callback, 4, 30, 1, 2, native.Str("abort"), 0xFF);
                Module1.OnSMIdentify(callback, 4, 6, devices);
                Module1.OnLiveListChanged(callback, 0, liveList);
                Module1.OnError(callback, 4, 8, 30, errorInfo);
                Module1.OnRead(callback, 4, 9, 30, 1, native.Bytes(5));
                Module1.OnWrite(callback, 4, 10, 30);
                Module1.OnDownload(callback, 4, 11, 30, 1);
                Module1.OnGetOD(callback, 4, 12, 30, od, 2, native.Bytes(0x01, 0x00));
                Module1.OnFMSIdentify(callback, 4, 13, 30, native.Str("Vendor"), native.Str("Model"), native.Str("2"));
                Module1.OnFMSStatus(callback, 4, 14, 30, 1, 2, null, 0);
                Module1.OnSMTagReply(callback, 4, 15, 0, tagReply);

                // Enum.GetValues returns the members in ascending value order. So this needs
                // exactly one event per callback, in call order, and an enum of exactly fifteen
                // members whose values follow that order.
                Assert.Equal((EnumH1CommLayerResponseType[])Enum.GetValues(typeof(EnumH1CommLayerResponseType)),
                    received.ConvertAll(e => e.GetResponseType()));
                var identify = (TIdentifyResponse)received[5];
                Assert.Equal(new[] { "DEV-1", "DEV-2" }, identify.IdentInfoList.ConvertAll(i => i.DeviceId));
                Assert.Equal("FT102", identify.IdentInfoList[1].PdTag);
                Assert.Equal(21, identify.IdentInfoList[1].NodeAddress);
                Assert.Equal(0x1000, identify.IdentInfoList[1].LinkId);
                // The handle, node address and device state all come from the H1LiveListProperties
                // double.
                var liveListChanged = (TLiveListChangedResponse)received[6];
                Assert.Equal(4, liveListChanged.Handle);
                Assert.Equal(22, liveListChanged.NodeAddress);
                Assert.Equal((E_LIVELIST_H1_DEVICE_STATE)1, liveListChanged.DeviceState);
                var error = (TErrorResponse)received[7];
                Assert.Equal(30u, error.CommRef);
                // FFErrorInfo's three numbers come back as class, code and additional code, and
                // the CommRef 30 comes from the callback's own argument.
                Assert.Equal(new byte[] { 1, 2, 3 }, new[] { error.ErrorClass, error.ErrorCode, error.AdditionalCode });
                Assert.Equal("busy", error.AdditionalDescription);
                var getOd = (TGetODResponse)received[11];
                Assert.Equal("INDEX", Assert.Single(getOd.DecodedRecord.Fields).name);
                // The two bytes passed with length 2 are kept as the response data, alongside the
                // decoded record.
                Assert.Equal(new byte[] { 0x01, 0x00 }, getOd.Data.ReadByteArray(0, 2));
                var findTag = (TFindTagResponse)received[14];
                Assert.Equal(TAPIError.Success, findTag.Error);
                Assert.Equal("DEV-1", findTag.DeviceID);
                Assert.Equal(20, findTag.Node);
                Assert.Equal(0x55u, findTag.VFDReference);
                Assert.Equal(3, findTag.ODVersion);
                Assert.Equal(1000u, findTag.ObjectIndex);
                Assert.Equal(new ushort[] { 7, 8 }, findTag.Selectors);

                ((IBLBase*)tagReply)->Release();
                ((IBLBase*)od)->Release();
                ((IBLBase*)errorInfo)->Release();
                liveList->Release();
                ((IBLBase*)devices)->Release();
                // The address specs are released last, after the enumerator built over them.
                Module1.Release(device2);
                Module1.Release(device1);
            }
        }

        [Fact]
        public void TagReplyWithoutPropertiesIsAFailure()
        {
            using (var notifier = new TH1CommLayerNotifier())
            {
                var received = new List<TH1CommLayerEvent>();
                notifier.H1CommLayerNotificationEvent += received.Add;

                // A null properties pointer still raises the event, with InvalidPointer as its
                // error and no DeviceID.
                Module1.OnSMTagReply((TH1CommLayerCBImpl*)notifier.GetBase(), 4, 15, 0, null);

                var findTag = Assert.IsType<TFindTagResponse>(Assert.Single(received));
                Assert.Equal(TAPIError.InvalidPointer, findTag.Error);
                Assert.Null(findTag.DeviceID);
            }
        }

        [Fact]
        public void NullNativePointersAndSubscriberExceptionAreSwallowed()
        {
            using (var notifier = new TH1CommLayerNotifier())
            {
                var received = new List<TH1CommLayerEvent>();
                notifier.H1CommLayerNotificationEvent += received.Add;
                var callback = (TH1CommLayerCBImpl*)notifier.GetBase();

                // Null live-list and error info pointers raise no event at all.
                Module1.OnLiveListChanged(callback, 0, null);
                Module1.OnError(callback, 4, 1, 30, null);
                // Delegates run in subscription order, so this throwing subscriber runs after
                // received.Add, and its exception must not leave OnSMIdentify.
                notifier.H1CommLayerNotificationEvent += e => throw new InvalidOperationException();
                Module1.OnSMIdentify(callback, 4, 2, null);

                // The only event is the identify response, whose list is empty for a null
                // enumerator.
                Assert.Empty(((TIdentifyResponse)Assert.Single(received)).IdentInfoList);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var notifier = new TH1CommLayerNotifier();
            var received = new List<TH1CommLayerEvent>();
            notifier.H1CommLayerNotificationEvent += received.Add;
            var callback = (TH1CommLayerCBImpl*)notifier.GetBase();

            // After Reset a write confirmation raises nothing, and Dispose may then run twice.
            Module1.Reset(callback);
            Module1.OnWrite(callback, 4, 1, 30);
            notifier.Dispose();
            notifier.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => notifier.GetBase()).Error);
        }
    }
}
