/*
 * Drives the live list eventer from the native side. The test sends a change callback with an
 * enumerator of native entries, unpoll range completion and error callbacks, and callbacks after
 * Reset and Dispose. Each callback raises LiveListChangedEvent at most once with a list of
 * notifier objects, and the kind of each object depends on its entry type.
 */
using System.Collections.Generic;
using RENNELIX.Common;
using RENNELIX.LiveList;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class LiveListTests
    {
        [Fact]
        public void LiveListChangeReachesEventAsScanItems()
        {
            using (var eventer = new TLiveListEventer())
            {
                var received = new List<List<CNotififier>>();
                eventer.LiveListChangedEvent += received.Add;
                // ToNative gives native address objects, which the test frees itself with
                // Module1.Release after the callback.
                var h1Address = new TCLAddressSpec("0011223344", "", 2, 20, "PT-101", "").ToNative();
                var hseAddress = new TCLAddressSpec("HSE-1", "10.0.0.7", 0, 0, "", "LD-1").ToNative();
                var h1 = new LiveListEntry(LiveListItemType.H1Device, 0, 5, (IBLBase*)h1Address).Interface<IBLLiveListEntry>();
                // Hse sets, in order, IsHseFieldDevice, IsLinkingDevice, IsSecondary, DeviceIndex
                // and HseRepeatTime, which are checked below as false, true, true, 6 and 500.
                var hse = new LiveListEntry(LiveListItemType.HseDevice, 3, 4, (IBLBase*)hseAddress).Hse(false, true, true, 6, 500).Interface<IBLLiveListEntry>();
                var link = new LiveListEntry(LiveListItemType.Link, 7, 8, null).Link(2).Interface<IBLLiveListEntry>();
                var unknown = new LiveListEntry(LiveListItemType.UnknownType, 0, 0, null).Interface<IBLLiveListEntry>();
                // The enumerator yields the entries in this order, and the event list keeps that
                // order: H1, HSE, link, unknown.
                var entries = new Enumerator((nint)h1, (nint)hse, (nint)link, (nint)unknown).Interface<IBLEnumerator>();

                Module1.OnLiveListChanged((TLiveListObserver*)eventer.GetBase(), entries);
                // Every native object is released before any assertion runs, so the event items
                // must hold what they need on their own.
                foreach (var p in new[] { (nint)entries, (nint)h1, (nint)hse, (nint)link, (nint)unknown })
                {
                    ((IBLBase*)p)->Release();
                }
                Module1.Release(h1Address);
                Module1.Release(hseAddress);

                var items = Assert.Single(received);
                var h1Item = Assert.IsType<TLiveListScanH1Item>(items[0]);
                // The third constructor argument becomes NewUniqueID (5 here) and the second
                // becomes OldUniqueID (3 for the HSE entry).
                Assert.Equal(5u, h1Item.NewUniqueID);
                Assert.Equal("PT-101", h1Item.Address.PDDTag);
                Assert.Equal((byte)20, h1Item.Address.Node);
                var hseItem = Assert.IsType<TLiveListScanHseItem>(items[1]);
                Assert.Equal(LiveListItemType.HseDevice, hseItem.ItemType);
                Assert.Equal(new[] { false, true, true }, new[] { hseItem.IsHseFieldDevice, hseItem.IsLinkingDevice, hseItem.IsSecondary });
                Assert.Equal((ushort)6, hseItem.DeviceIndex);
                Assert.Equal(500u, hseItem.HseRepeatTime);
                Assert.Equal(3u, hseItem.OldUniqueID);
                Assert.Equal("10.0.0.7", hseItem.Address.HostString);
                var linkItem = Assert.IsType<TLiveListScanLinkItem>(items[2]);
                Assert.Equal(LiveListItemType.Link, linkItem.ItemType);
                Assert.Equal(2u, linkItem.LinkNumber);
                // The link entry was built with a null address, so HasAddress is false.
                Assert.False(linkItem.HasAddress);
                // An unknown entry type still produces an item, of the base type.
                Assert.Equal(LiveListItemType.UnknownType, Assert.IsType<TLiveListScanItem>(items[3]).ItemType);
            }
        }

        [Fact]
        public void UnpollRangeResultsArrive()
        {
            using (var eventer = new TLiveListEventer())
            {
                var received = new List<List<CNotififier>>();
                eventer.LiveListChangedEvent += received.Add;
                var observer = (TLiveListObserver*)eventer.GetBase();
                var error = new FFErrorInfo(5, 6, 7, "link busy").Interface<IBLFFErrorInfo>();

                // Completion and error each raise the event once with a single response, and only
                // the error response carries an error.
                Module1.OnUpdateLinkUnpollRangeComplete(observer, 1);
                Module1.OnUpdateLinkUnpollRangeError(observer, 2, error);
                ((IBLBase*)error)->Release();

                Assert.False(Assert.IsType<TUpdateLinkPollRangeResponse>(Assert.Single(received[0])).HasError);
                var failed = Assert.IsType<TUpdateLinkPollRangeResponse>(Assert.Single(received[1]));
                Assert.Equal(2u, failed.InvokeID);
                // FFErrorInfo(5, 6, 7, "link busy") surfaces 6 as ErrorCode and the text as
                // AdditionalDescription.
                Assert.Equal(6, failed.Error.ErrorCode);
                Assert.Equal("link busy", failed.Error.AdditionalDescription);
            }
        }

        [Fact]
        public void ResetObjectIsSilentAndDisposeLetsGoOfIt()
        {
            var eventer = new TLiveListEventer();
            var received = new List<List<CNotififier>>();
            eventer.LiveListChangedEvent += received.Add;
            var observer = (TLiveListObserver*)eventer.GetBase();

            // After Reset the observer still accepts callbacks but raises nothing.
            Module1.Reset(observer);
            Module1.OnUpdateLinkUnpollRangeComplete(observer, 1);
            eventer.Dispose();
            // A second Dispose is allowed, and GetBase afterwards throws InvalidPointer.
            eventer.Dispose();

            Assert.Empty(received);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => eventer.GetBase()).Error);
        }
    }
}
