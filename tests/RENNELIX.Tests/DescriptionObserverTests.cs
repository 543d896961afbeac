/*
 * Drives the update callback of the DDS description observer through Module1 and checks that a
 * native address object arrives at UpdateEvent as an equal TDDSAddress. The second test shows that
 * Reset silences the callback and that Dispose can run twice. After that, GetBase throws
 * InvalidPointer.
 */
using System.Collections.Generic;
using RENNELIX.LibraryManager;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class DescriptionObserverTests
    {
        [Fact]
        public void UpdatedItemAddressReachesUpdateEvent()
        {
            using (var observer = new TDDSDescriptionObserver())
            {
                var received = new List<TDDSAddress>();
                observer.UpdateEvent += received.Add;
                // The native address is released right after the call; the received TDDSAddress
                // still equals one built from the same four values and reports the member address
                // type.
                DDSAddress* address = new TDDSAddress(-1, 0x80020001, 0, 3).ToNative();

                Module1.OnUpdate((TDescriptionObserverImpl*)observer.GetBase(), 0, (IBLBase*)address);
                Module1.Release(address);

                Assert.Equal(new[] { new TDDSAddress(-1, 0x80020001, 0, 3) }, received);
                Assert.Equal(E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_MEMBER, received[0].Type);
            }
        }

        [Fact]
        public void ResetObserverIsSilentAndDisposeLetsGoOfIt()
        {
            var observer = new TDDSDescriptionObserver();
            var received = new List<TDDSAddress>();
            observer.UpdateEvent += received.Add;
            var callback = (TDescriptionObserverImpl*)observer.GetBase();

            Module1.Reset(callback);
            // After Reset, even this update with a null address publishes nothing.
            Module1.OnUpdate(callback, 0, null);
            observer.Dispose();
            // A second Dispose must not throw.
            observer.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => observer.GetBase()).Error);
        }
    }
}
