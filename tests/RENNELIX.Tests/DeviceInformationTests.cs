/*
 * Drives TCITDeviceInformationNotifier the way the native stack does: a device-information
 * callback is fired at the notifier's base pointer, and the test checks the managed event it
 * raises. A second test shows three things: after Module1.Reset the callback raises nothing,
 * Dispose may run twice, and GetBase then fails with InvalidPointer.
 */
using System.Collections.Generic;
using RENNELIX.Common;
using RENNELIX.LiveList;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class DeviceInformationTests
    {
        [Fact]
        public void DeviceInformationReachesTheEvent()
        {
            using (var notifier = new TCITDeviceInformationNotifier())
            {
                var received = new List<TLiveListEvent>();
                notifier.DeviceInformationNotificationEvent += received.Add;
                // The native address spec's PDDTag "PT-101" comes back as
                // information.Address.PDDTag.
                var address = new TCLAddressSpec("0011223344", "", 2, 20, "PT-101", "").ToNative();
                var error = new FFErrorInfo(5, 6, 7, "no resource block").Interface<IBLFFErrorInfo>();
                // The first three arguments land in ProvidedInformation, CapabilityLevel and
                // CompatibilityRevision. 0x1E6D11 and 0x0F01 go to the device identification, 5
                // goes to DDRev, and the error info pointer becomes the single entry of Errors.
                var response = new DeviceInformationResponse(3, 2, 1, 0x1E6D11, 0x0F01, 4, 5, (nint)error).Interface<IBLBase>();

                Module1.OnDeviceInformation((TDeviceInformationCallback*)notifier.GetBase(), 9, 0, (IBLBase*)address, 0, response, 0x40);
                // The native objects are released before any assertion, so the checks below read
                // only what the event kept from the callback.
                response->Release();
                ((IBLBase*)error)->Release();
                Module1.Release(address);

                var information = Assert.IsType<TDeviceInformationResponse>(Assert.Single(received));
                Assert.Equal(9u, information.InvokeID);
                Assert.Equal(new byte[] { 3, 2, 1 }, new[] { information.ProvidedInformation, information.CapabilityLevel, information.CompatibilityRevision });
                Assert.Equal(0x1E6D11u, information.DeviceIdentification.ulManufacId);
                Assert.Equal((ushort)0x0F01, information.DeviceIdentification.unDevType);
                Assert.Equal((byte)5, information.DeviceIdentification.DDRev);
                var errorDescription = Assert.Single(information.Errors);
                Assert.Equal("no resource block", errorDescription.Description);
                // The second FFErrorInfo argument, 6, is the one read back as the FMS error code.
                Assert.Equal(6, errorDescription.FMSError.ErrorCode);
                Assert.Equal("PT-101", information.Address.PDDTag);
                Assert.Equal(0x40u, information.Status);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var notifier = new TCITDeviceInformationNotifier();
            var received = new List<TLiveListEvent>();
            notifier.DeviceInformationNotificationEvent += received.Add;
            var callback = (TDeviceInformationCallback*)notifier.GetBase();

            // The native callback object is reset first, so the callback after it must raise
            // nothing, even with null address and response.
            Module1.Reset(callback);
            Module1.OnDeviceInformation(callback, 1, 0, null, 0, null, 0);
            notifier.Dispose();
            notifier.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => notifier.GetBase()).Error);
        }
    }
}
