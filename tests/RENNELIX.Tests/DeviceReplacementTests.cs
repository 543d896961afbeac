/*
 * Fires the two native device-replacement callbacks at a TCITDeviceReplacementNotifier and checks
 * that each raises one event of its own response type, in call order. The second test shows that a
 * reset callback object raises nothing and that a disposed notifier refuses GetBase.
 */
using System.Collections.Generic;
using libde4fffdlnagdll;
using RENNELIX.Common;
using RENNELIX.LiveList;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class DeviceReplacementTests
    {
        [Fact]
        public void ReplacementDevicesAndReplaceabilityReachTheEvent()
        {
            using (var notifier = new TCITDeviceReplacementNotifier())
            {
                var received = new List<TLiveListEvent>();
                notifier.DeviceReplacementNotificationEvent += received.Add;
                var callback = (TDeviceReplacementCallback*)notifier.GetBase();
                var first = new TCLAddressSpec("0011223344", "", 2, 20, "PT-101", "").ToNative();
                var second = new TCLAddressSpec("0011223355", "", 2, 21, "PT-102", "").ToNative();
                // This enumerator runs over both native addresses, and the replacement response
                // lists them in this order.
                var devices = new Enumerator((nint)first, (nint)second).Interface<IBLEnumerator>();

                Module1.OnReplacementDevices(callback, 1, devices);
                // Invoke ID 2, replaceability value 1 and the second address, whose node 21 shows
                // up as AddressSpec.Node.
                Module1.OnDeviceReplaceable(callback, 2, (LL_DEVICE_REPLACEABLE)1, 0, (IBLBase*)second);
                ((IBLBase*)devices)->Release();
                Module1.Release(first);
                Module1.Release(second);

                var replacement = Assert.IsType<TGetReplacementDevicesResponse>(received[0]);
                Assert.Equal(new[] { "PT-101", "PT-102" }, replacement.AddressList.ConvertAll(a => a.PDDTag));
                Assert.Equal("0011223355", replacement.AddressList[1].DeviceID);
                var replaceable = Assert.IsType<TIsDeviceReplaceableResponse>(received[1]);
                Assert.Equal(2u, replaceable.InvokeID);
                Assert.Equal((DeviceReplaceable)1, replaceable.IsDeviceReplaceable);
                Assert.Equal((byte)21, replaceable.AddressSpec.Node);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var notifier = new TCITDeviceReplacementNotifier();
            var received = new List<TLiveListEvent>();
            notifier.DeviceReplacementNotificationEvent += received.Add;
            var callback = (TDeviceReplacementCallback*)notifier.GetBase();

            Module1.Reset(callback);
            // A null enumerator after Reset must neither raise the event nor throw.
            Module1.OnReplacementDevices(callback, 1, null);
            notifier.Dispose();
            notifier.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => notifier.GetBase()).Error);
        }
    }
}
