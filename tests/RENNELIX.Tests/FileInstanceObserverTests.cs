/*
 * Fires native load and save requests at a TDDSFileInstanceObserver. Each must reach the managed
 * Event as a TLoad or TSave carrying the instance numbers, the address spec and the stream. The
 * native call returns 0 on success and 11 when a subscriber throws or the observer has been reset.
 * Reference counts on the stream double show that each event's stream holds a reference until it
 * is disposed.
 */
using System;
using System.Collections.Generic;
using RENNELIX.Common;
using RENNELIX.LibraryManager;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class FileInstanceObserverTests
    {
        [Fact]
        public void LoadAndSaveRequestsReachEventWithAddressAndStream()
        {
            using (var observer = new TDDSFileInstanceObserver())
            {
                var received = new List<CPersistenceData>();
                observer.Event += received.Add;
                var callback = (TDDSFileInstanceObserverImpl*)observer.GetBase();
                CLAddressSpec* address = new TCLAddressSpec("DEV", "10.0.0.1", 3, 20, "PT", "").ToNative();
                var stream = new ByteStream(new byte[] { 1, 2 });

                // Device instance 7 and file instance 2, while the save call uses 8 and 4.
                Assert.Equal(0u, Module1.OnLoad(callback, 7, 2, (IBLBase*)address, (IBLBase*)stream.Interface<IBLStream>()));
                Assert.Equal(0u, Module1.OnSave(callback, 8, 4, (IBLBase*)address, (IBLBase*)stream.Interface<IBLStream>()));
                // The address is released after both calls but before the asserts, so AddressSpec
                // is read from the events alone.
                Module1.Release(address);

                var load = (TLoad)received[0];
                var save = (TSave)received[1];
                Assert.Equal(new object[] { (ushort)7, (ushort)2, "DEV", (byte)20, "PT" },
                    new object[] { load.DeviceInstance, load.FileInstance, load.AddressSpec.DeviceID, load.AddressSpec.Node, load.AddressSpec.PDDTag });
                Assert.Equal(new object[] { (ushort)8, (ushort)4, "10.0.0.1" },
                    new object[] { save.DeviceInstance, save.FileInstance, save.AddressSpec.HostString });
                // Each event holds its own stream reference, and only after both are disposed does
                // the double's Release reach zero.
                load.Stream.Dispose();
                save.Stream.Dispose();
                Assert.Equal(0u, stream.Release());
            }
        }

        [Fact]
        public void SubscriberExceptionGivesFailureStatus()
        {
            using (var observer = new TDDSFileInstanceObserver())
            {
                // A throwing subscriber must not escape the native callback, which reports status
                // 11 instead.
                observer.Event += data => throw new InvalidOperationException();
                var stream = new ByteStream(new byte[0]);

                // A null address is accepted on a save request.
                Assert.Equal(11u, Module1.OnSave((TDDSFileInstanceObserverImpl*)observer.GetBase(), 1, 1, null, (IBLBase*)stream.Interface<IBLStream>()));
            }
        }

        [Fact]
        public void ResetObserverIsSilentAndDisposeLetsGoOfIt()
        {
            var observer = new TDDSFileInstanceObserver();
            var received = new List<CPersistenceData>();
            observer.Event += received.Add;
            var callback = (TDDSFileInstanceObserverImpl*)observer.GetBase();

            Module1.Reset(callback);
            // After Reset, a load request is answered with 11 and raises no event.
            Assert.Equal(11u, Module1.OnLoad(callback, 1, 1, null, null));
            observer.Dispose();
            observer.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => observer.GetBase()).Error);
        }
    }
}
