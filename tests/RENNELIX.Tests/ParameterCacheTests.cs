/*
 * Checks that a TPCBlockCache registers its observer with the native block parameter cache. Each
 * native cache callback on that observer must raise one typed CBlockCacheData on the observer's
 * Event, in call order. Addresses, values and address lists are carried over as managed copies or
 * wrappers, and disposing the cache removes the listener again. The second test covers a bare
 * TPCObserver: after Reset it drops calls, Dispose may run twice, and GetBase then throws
 * InvalidPointer.
 */
using System.Collections.Generic;
using RENNELIX.LibraryManager;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// The block cache registers its observer with the native cache; what the cache reports through
    /// it reaches the observer's Event.
    /// </summary>
    public unsafe class ParameterCacheTests
    {
        [Fact]
        public void CacheChangesReachTheObserversEvent()
        {
            var stack = new BlockParameterCache(5, true);
            // Building the cache registers its observer, which is why stack.Listeners[0] below is
            // the observer's native side.
            using (var cache = new TPCBlockCache(stack.Interface<IBLPCBlockCache>(), true))
            using (cache.Observer)
            {
                var received = new List<CBlockCacheData>();
                cache.Observer.Event += received.Add;
                var observer = (TPCObserverImpl*)stack.Listeners[0];
                // Two distinct addresses, so the test can tell which event carried which address
                // and in what order the list yields them.
                DDSAddress* address = new TDDSAddress(5, 0x2001, 2, 0).ToNative();
                DDSAddress* other = new TDDSAddress(5, 0x2002, 0, 7).ToNative();
                var value = new ParameterCacheValue();
                // The enumerator yields address first, then other; the unit-changed event must
                // keep that order.
                var addresses = new Enumerator((nint)address, (nint)other).Interface<IBLEnumerator>();

                // Four callbacks in a row, each expected as its own event type at indices 0 to 3
                // of received.
                Module1.OnUpdate(observer, 0, (IBLBase*)address);
                Module1.OnQualityChanged(observer, 0, (IBLBase*)other);
                Module1.OnRevisedUpdatePeriod(observer, 250);
                Module1.OnUnitChanged(observer, 0, (IBLBase*)value.Interface<IBLPCValue>(), addresses);

                Assert.Equal(new TDDSAddress(5, 0x2001, 2, 0), ((TUpdate)received[0]).Address);
                Assert.Equal(new TDDSAddress(5, 0x2002, 0, 7), ((TQualityChanged)received[1]).Address);
                Assert.Equal(250u, ((TRevisedUpdatePeriod)received[2]).RevisedUpdatePeriod);
                var unitChanged = (TUnitChanged)received[3];
                Assert.True(unitChanged.Value.RawInterface == value.Interface<IBLPCValue>());
                Assert.True(unitChanged.AddressList.MoveNext());
                Assert.Equal(new TDDSAddress(5, 0x2001, 2, 0), unitChanged.AddressList.Current);
                Assert.True(unitChanged.AddressList.MoveNext());
                Assert.Equal(new TDDSAddress(5, 0x2002, 0, 7), unitChanged.AddressList.Current);
                Assert.False(unitChanged.AddressList.MoveNext());
                // The test's own release is expected to leave one reference, the one
                // unitChanged.Value holds, which its Dispose gives back next.
                Assert.Equal(1u, value.Release());
                unitChanged.Value.Dispose();
                ((IBLBase*)addresses)->Release();
                Module1.Release(address);
                Module1.Release(other);

                // Disposing inside the using block lets the test check the listener list now; the
                // using end disposes again, which must not throw.
                cache.Dispose();
                Assert.Empty(stack.Listeners);
            }
        }

        [Fact]
        public void ResetObserverIsSilentAndDisposeLetsGoOfIt()
        {
            var observer = new TPCObserver();
            var received = new List<CBlockCacheData>();
            observer.Event += received.Add;
            var callback = (TPCObserverImpl*)observer.GetBase();

            // Reset comes before the call, so OnRevisedUpdatePeriod must raise nothing.
            Module1.Reset(callback);
            Module1.OnRevisedUpdatePeriod(callback, 250);
            observer.Dispose();
            observer.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => observer.GetBase()).Error);
        }
    }
}
