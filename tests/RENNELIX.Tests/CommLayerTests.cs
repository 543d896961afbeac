/*
 * Calls every entry of the HSE communication-layer callback held by TCITCommunication through
 * Module1 and checks which response reaches MessageEvent for each. Native strings and byte buffers
 * come from the Native helper, along with stackalloc arrays. Address specs are converted to native
 * objects that the test releases itself. Further tests cover GetHandle before and after Reset,
 * null redundant-device addresses with a throwing subscriber, and the Reset-then-Dispose sequence
 * after which GetBase throws InvalidPointer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RENNELIX.CommLayer;
using RENNELIX.Common;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class CommLayerTests
    {
        /// <summary>
        /// Pads to 32 characters with spaces before encoding, giving the fixed-width tag buffers;
        /// for example "DEV-A" becomes 5 letters and 27 spaces, and the response gives back "PT101"
        /// without the padding.
        /// </summary>
        private static byte[] Tag(string value)
        {
            return Encoding.ASCII.GetBytes(value.PadRight(32));
        }

        [Fact]
        public void EveryCallbackReachesMessageEventAsItsResponse()
        {
            using (var native = new Native())
            using (var communication = new TCITCommunication())
            {
                var received = new List<CNotififier>();
                communication.MessageEvent += received.Add;
                var callback = (TCommLayerCBImpl*)communication.GetBase();
                var errorInfo = new FFErrorInfo(2, 3, 4, "no resource").Interface<IBLFFErrorInfo>();
                var address1 = new TCLAddressSpec("DEV-A", "10.0.0.1", 1, 17, "PT101", "HSE-A").ToNative();
                var address2 = new TCLAddressSpec("DEV-B", "10.0.0.2", 2, 18, "PT102", "HSE-B").ToNative();
                // A single entry word whose upper half is 0x0012; the annunciation response reads
                // its LinkId as 0x12.
                var entries = stackalloc uint[] { 0x00120304 };
                // Two selectors for the tag reply, matching the count 2 passed just before the
                // pointer.
                var selectors = stackalloc ushort[] { 5, 6 };

                // The second argument, 1, is the handle, passed to every call here; invoke IDs 1
                // to 17 follow call order.
                Module1.OnAssignDevice(callback, 1, 1, 4, 100);
                Module1.OnClearDevice(callback, 1, 2);
                Module1.OnOpenConnection(callback, 1, 3, 30, -1, 7);
                Module1.OnConnectionLost(callback, 1, 4, 30, native.Str("timeout"), 1, 2);
                Module1.OnRead(callback, 1, 5, 30, 2, native.Bytes(1, 2));
                Module1.OnWrite(callback, 1, 6, 30);
                Module1.OnDownload(callback, 1, 7, 30, 1);
                Module1.OnGetOd(callback, 1, 8, 30, 1, 2, 1, native.Bytes(9));
                // Annunciation and identify both yield TIdentifyResponse; the annunciation passes
                // one entry word with count 1, while identify passes count 0 and a null pointer.
                Module1.OnDeviceAnnunciation(callback, 1, native.Str("10.0.0.1"), 0, 9, 1, 2, 3, 4, 5, 6, native.Str("10.0.0.9"), native.Bytes(Tag("DEV-A")), native.Bytes(Tag("PT101")), 100, 1, 1, 1, 1, entries);
                Module1.OnIdentify(callback, 1, native.Str("10.0.0.1"), 0, 10, 1, 2, 3, 4, 5, 6, native.Str("10.0.0.9"), native.Bytes(Tag("DEV-A")), native.Bytes(Tag("PT101")), 100, 1, 1, 1, 0, null);
                Module1.OnTagReply(callback, 1, native.Str("10.0.0.1"), 0, 11, 0, 17, 1, 2, 3, 4, native.Bytes(Tag("DEV-A")), native.Bytes(Tag("PT101")), 0, 2, selectors);
                // CL_SERVICE 5 comes back as TService 5, and errorInfo supplies error class 2,
                // code 3 and additional code 4.
                Module1.OnError(callback, 1, native.Str("10.0.0.3"), 0x10, 12, 30, (CL_SERVICE)5, errorInfo);
                Module1.OnFmsIdentify(callback, 1, 30, 13, native.Str("Vendor"), native.Str("Model"), native.Str("1.0"));
                Module1.OnFmsStatus(callback, 1, 30, 14, 1, 2, native.Str("ok"), 2);
                Module1.OnPhysicalRead(callback, 1, 30, 15, 1, native.Bytes(7));
                Module1.OnPhysicalWrite(callback, 1, 30, 16);
                // The two address specs go in as base pointers, and the response converts them
                // back into managed addresses.
                Module1.OnRedundantDevices(callback, 1, 17, 3, (IBLBase*)address1, (IBLBase*)address2);

                // The assign-device handler has an empty body: no response.
                Assert.Equal(new[] { typeof(TAssignmentClearDevice), typeof(TOpenConnectionResponse), typeof(TConnectionLostResponse),
                        typeof(TReadResponse), typeof(TWriteResponse), typeof(TDownloadResponse), typeof(TGetODResponse),
                        typeof(TIdentifyResponse), typeof(TIdentifyResponse), typeof(TTagReplyResponse), typeof(TErrorResponse),
                        typeof(TFMSIdentifyResponse), typeof(TFMSStatusResponse), typeof(TPhysicalReadResponse),
                        typeof(TPhysicalWriteResponse), typeof(TRedundantDevicesResponse) },
                    received.ConvertAll(r => r.GetType()));
                Assert.Equal(new uint[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 }, received.ConvertAll(r => r.invokeId));
                var annunciation = (TIdentifyResponse)received[7];
                Assert.Equal("PT101", annunciation.PDTag);
                Assert.Equal(0x12, Assert.Single(annunciation.Entries).LinkId);
                var error = (TErrorResponse)received[10];
                Assert.Equal("10.0.0.3", error.IPAddress);
                Assert.Equal(0x10u, error.FDAAddress);
                Assert.Equal(30u, error.CommRef);
                Assert.Equal((TService)5, error.Service);
                Assert.Equal(new byte[] { 2, 3, 4 }, new[] { error.ErrorClass, error.ErrorCode, error.AdditionalCode });
                Assert.Equal("no resource", error.AdditionalDescription);
                var redundant = (TRedundantDevicesResponse)received[15];
                Assert.Equal(3, redundant.status);
                Assert.Equal("PT101", redundant.Address1.PDDTag);
                Assert.Equal("10.0.0.1", redundant.Address1.HostString);
                Assert.Equal("DEV-B", redundant.Address2.DeviceID);
                Assert.Equal(18, redundant.Address2.Node);

                // These native address objects were created by ToNative in this test, so it
                // releases them after reading the response.
                Module1.Release(address2);
                Module1.Release(address1);
                ((IBLBase*)errorInfo)->Release();
            }
        }

        [Fact]
        public void GetHandleAnswersTheNotifiersHandle()
        {
            using (var communication = new TCITCommunication())
            {
                var callback = (TCommLayerCBImpl*)communication.GetBase();
                // Handle set on the notifier is the value GetHandle reports.
                communication.Handle = 42;
                uint handle = 0;

                // While the callback is live, GetHandle returns 0 and writes the handle through
                // the pointer.
                Assert.Equal(0u, Module1.GetHandle(callback, &handle));
                Assert.Equal(42u, handle);
                Module1.Reset(callback);
                // After Reset the same call returns 11; only the return value is checked.
                Assert.Equal(11u, Module1.GetHandle(callback, &handle));
            }
        }

        [Fact]
        public void NullAddressesGiveNullAndSubscriberExceptionIsSwallowed()
        {
            using (var communication = new TCITCommunication())
            {
                var received = new List<CNotififier>();
                communication.MessageEvent += received.Add;
                // This second subscriber throws on every message; the call below still returns,
                // and the first subscriber's list holds the response.
                communication.MessageEvent += r => throw new InvalidOperationException();

                // Status 0 with both address pointers null gives a response whose Address1 and
                // Address2 are null.
                Module1.OnRedundantDevices((TCommLayerCBImpl*)communication.GetBase(), 1, 2, 0, null, null);

                var redundant = Assert.IsType<TRedundantDevicesResponse>(Assert.Single(received));
                Assert.Null(redundant.Address1);
                Assert.Null(redundant.Address2);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var communication = new TCITCommunication();
            var received = new List<CNotififier>();
            communication.MessageEvent += received.Add;
            var callback = (TCommLayerCBImpl*)communication.GetBase();

            // Reset comes first, so the write callback below publishes nothing.
            Module1.Reset(callback);
            Module1.OnWrite(callback, 1, 2, 3);
            communication.Dispose();
            // A second Dispose must not throw; GetBase then reports InvalidPointer.
            communication.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => communication.GetBase()).Error);
        }
    }
}
