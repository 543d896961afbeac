/*
 * Drives TCITAssignment's native callback object through the Module1 entry points for device and
 * port presence, assignment, clear, errors and the comm-layer handle. Each test checks the
 * notification raised on MessageEvent and how native arguments are converted. Padded tags are
 * trimmed, and a null IP becomes an empty string. The value 0xFF turns on automatic VCR creation,
 * and null comm-layer strings stay null. The tests also cover the comm-layer handle lookup, the
 * second interface at GetBaseH1, and how the object behaves after reset and dispose.
 */
using System.Collections.Generic;
using RENNELIX.Assignment;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class AssignmentTests
    {
        [Fact]
        public void PresentDevicesAndPortsReachMessageEventWithTrimmedTags()
        {
            using (var native = new Native())
            using (var assignment = new TCITAssignment())
            {
                var received = new List<CNotififier>();
                assignment.MessageEvent += received.Add;
                var callback = (TAssignmentCBImpl*)assignment.GetBase();
                sbyte* ip = native.Str("10.0.0.7");
                // The tag is padded with spaces to 32 characters. The notifications are expected
                // to carry it trimmed to "PT-101".
                sbyte* tag = native.Str("PT-101".PadRight(32));

                // Five presence callbacks go out in order, so received[0] to received[4] match
                // them one to one.
                Module1.OnHSEDevicePresent(callback, 1, ip, tag, 4, 500, 2, 3, 0);
                Module1.OnHSEDevicePresent2(callback, 2, ip, tag, 4, 500, 0x1E6D11, 0x0F01, 2, 3, 0, 0);
                Module1.OnPortPresent(callback, 3, ip, 2, 17, 0);
                Module1.OnH1DevicePresent(callback, 4, ip, 2, tag, 20, 1, 1, 0);
                // In the H1 device present 2 call, 0x1E6D11 and 0x0F01 become ulManufacturerId and
                // DeviceType, and 7 becomes ulStatus.
                Module1.OnH1DevicePresent2(callback, 5, ip, 2, tag, 21, 0x1E6D11, 0x0F01, 1, 1, 7);

                var hse = Assert.IsType<THSEDevicePresentResponse>(received[0]);
                Assert.Equal("PT-101", hse.pszPdTag);
                Assert.Equal("10.0.0.7", hse.pszIPAddress);
                Assert.Equal(500u, hse.ulHseRepeatTime);
                var hse2 = Assert.IsType<THSEDevicePresent2>(received[1]);
                Assert.Equal((ushort)0x0F01, hse2.DeviceType);
                // Port present reports H1 node 17, which is the fourth argument.
                Assert.Equal((byte)17, Assert.IsType<TPortPresent>(received[2]).uchH1Node);
                Assert.Equal("PT-101", Assert.IsType<TH1DevicePresent>(received[3]).pszH1PdTag);
                var h1 = Assert.IsType<TH1DevicePresent2>(received[4]);
                Assert.Equal("PT-101", h1.pszH1PdTag);
                Assert.Equal(0x1E6D11u, h1.ulManufacturerId);
                Assert.Equal(7u, h1.ulStatus);
            }
        }

        [Fact]
        public void AutomaticVcrCreationIsEnabledOnlyBy0xFF()
        {
            using (var native = new Native())
            using (var assignment = new TCITAssignment())
            {
                var received = new List<CNotififier>();
                assignment.MessageEvent += received.Add;
                var callback = (TAssignmentCBImpl*)assignment.GetBase();
                sbyte* tag = native.Str("".PadRight(32));

                // The automatic-VCR argument 0xFF gives true. In the next call, 1 gives false, so
                // any value other than 0xFF reads as disabled.
                Module1.OnHSEDevicePresent2(callback, 1, null, tag, 0, 0, 0, 0, 0, 0, 0xFF, 0);
                Module1.OnHSEDevicePresent2(callback, 2, null, tag, 0, 0, 0, 0, 0, 0, 1, 0);

                Assert.True(((THSEDevicePresent2)received[0]).AutomaticVCRCreationEnabled);
                Assert.False(((THSEDevicePresent2)received[1]).AutomaticVCRCreationEnabled);
                Assert.Equal("", ((THSEDevicePresent2)received[0]).pszIPAddress);
            }
        }

        [Fact]
        public void AssignmentsAndClearDeviceReachMessageEvent()
        {
            using (var assignment = new TCITAssignment())
            {
                var received = new List<CNotififier>();
                assignment.MessageEvent += received.Add;
                var callback = (TAssignmentCBImpl*)assignment.GetBase();

                Module1.OnAssignHSEDevice(callback, 1, 250);
                Module1.OnAssignPort(callback, 2);
                Module1.OnAssignH1Device(callback, 3);
                // The first argument, 9, becomes the handle and the second, 4, the invoke id.
                Module1.OnClearDevice(callback, 9, 4);

                Assert.Equal(250u, Assert.IsType<TAssignHSEDevice>(received[0]).HseRepeatTime);
                Assert.Equal(2u, Assert.IsType<TAssignPort>(received[1]).InvokeId);
                Assert.Equal(3u, Assert.IsType<TAssignH1Device>(received[2]).InvokeId);
                var clear = Assert.IsType<TClearDevice>(received[3]);
                Assert.Equal(9u, clear.handle);
                Assert.Equal(4u, clear.invokeId);
            }
        }

        [Fact]
        public void ErrorsAndCommLayerErrorsReachMessageEvent()
        {
            using (var native = new Native())
            using (var assignment = new TCITAssignment())
            {
                var received = new List<CNotififier>();
                assignment.MessageEvent += received.Add;
                var callback = (TAssignmentCBImpl*)assignment.GetBase();
                var error = new FFErrorInfo(5, 6, 7, "no such device").Interface<IBLFFErrorInfo>();

                Module1.OnError(callback, 11, (LL_SERVICE)2, error);
                // Of these arguments the test checks the IP address, CommRef 33, service 4 and the
                // description.
                Module1.CLOnError(callback, 9, native.Str("10.0.0.7"), 0x10, 12, 33, (RENNELIX.CommLayer.TService)4, 1, 2, 3, native.Str("timeout"));
                Module1.CLOnError(callback, 9, null, 0, 13, 0, 0, 0, 0, 0, null);
                ((IBLBase*)error)->Release();

                var response = Assert.IsType<TErrorResponse>(received[0]);
                Assert.Equal(11u, response.ulInvokeId);
                // Native service value 2 maps to the managed Assignment.TService value 2.
                Assert.Equal((RENNELIX.Assignment.TService)2, response.Service);
                Assert.Equal(new byte[] { 5, 6, 7 }, new[] { response.ErrorClass, response.ErrorCode, response.AdditionalCode });
                Assert.Equal("no such device", response.AdditionalDescription);
                var clError = Assert.IsType<TCommLayerErrorResponse>(received[1]);
                Assert.Equal("10.0.0.7", clError.IPAddress);
                Assert.Equal(33u, clError.CommRef);
                Assert.Equal((RENNELIX.CommLayer.TService)4, clError.Service);
                Assert.Equal("timeout", clError.AdditionalDescription);
                var nullStrings = Assert.IsType<TCommLayerErrorResponse>(received[2]);
                Assert.Null(nullStrings.IPAddress);
                Assert.Null(nullStrings.AdditionalDescription);
            }
        }

        [Fact]
        public void GetHandleAnswersTheCommLayersHandle()
        {
            using (var assignment = new TCITAssignment())
            {
                var callback = (TAssignmentCBImpl*)assignment.GetBase();
                uint handle = 99;

                // With no comm layer set, CLGetHandle succeeds and writes 0 over the preset 99.
                Assert.Equal(0u, Module1.CLGetHandle(callback, &handle));
                Assert.Equal(0u, handle);

                using (var commLayer = new RENNELIX.CommLayer.TCommLayer(new RENNELIX.CommLayer.THseProperties(), 1))
                {
                    // Once Commlayer is set, the lookup answers that layer's handle, cast to uint.
                    assignment.Commlayer = commLayer;

                    Assert.Equal(0u, Module1.CLGetHandle(callback, &handle));
                    Assert.NotEqual(0, commLayer.Handle);
                    Assert.Equal((uint)commLayer.Handle, handle);
                }
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var assignment = new TCITAssignment();
            var received = new List<CNotififier>();
            assignment.MessageEvent += received.Add;
            var callback = (TAssignmentCBImpl*)assignment.GetBase();
            // GetBaseH1 points four pointer sizes past GetBase, inside the same native callback
            // object.
            Assert.Equal((nint)callback + 4 * Module1.PointerScale, (nint)assignment.GetBaseH1());
            uint handle = 0;

            Module1.Reset(callback);
            Module1.OnAssignPort(callback, 1);
            // After Reset, CLGetHandle answers status 11 instead of 0, and OnAssignPort raises
            // nothing.
            Assert.Equal(11u, Module1.CLGetHandle(callback, &handle));
            assignment.Dispose();
            assignment.Dispose();

            Assert.Empty(received);
            // After Dispose, both interface getters throw TAPIException carrying InvalidPointer.
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => assignment.GetBase()).Error);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => assignment.GetBaseH1()).Error);
        }
    }
}
