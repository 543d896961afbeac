/*
 * Builds loaded-data difference reports from DiffItem doubles and hands them to TCITDownload
 * through the native OnLoadedDataDiffComplete callback. The result is read through the
 * TLoadedDataDiffComplete event. The report root supplies the alarm configuration change, and its
 * device and link children become root items. Connection items become connections whose endpoints
 * point back at the same block objects found in the tree. Reference counts show that the walk
 * gives back every native reference it takes, including those under an item of unknown type, which
 * is dropped with its children.
 */
using System.Collections.Generic;
using RENNELIX.Common;
using RENNELIX.Download;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// A loaded-data difference report the stack hands to TCITDownload, read through
    /// ILoadedDataDifferences.
    /// </summary>
    public unsafe class DifferenceReportTests
    {
        /// <summary>
        /// Casts both enums to the uint values DiffItem takes.
        /// </summary>
        private static DiffItem Item(DifferenceItemType type, ChangeKind kind)
        {
            return new DiffItem((uint)type, (uint)kind);
        }

        /// <summary>
        /// Fires one OnLoadedDataDiffComplete at a fresh TCITDownload and requires exactly one
        /// TLoadedDataDiffComplete back. The download is disposed before returning, so the returned
        /// notification must stand on its own.
        /// </summary>
        private static TLoadedDataDiffComplete Deliver(uint error, DiffItem report)
        {
            using (var download = new TCITDownload())
            {
                var received = new List<CNotififier>();
                download.MessageEvent += received.Add;
                // A null report is passed through as a null pointer.
                var pReport = report == null ? null : report.Interface<IBLBase>();
                Module1.OnLoadedDataDiffComplete((TIBLDownloadCallback*)download.GetBase(), error, 0, pReport);
                return Assert.IsType<TLoadedDataDiffComplete>(Assert.Single(received));
            }
        }

        [Fact]
        public void ReportOfTwoDevicesWithBlocksAndAConnectionIsAnsweredThroughLoadedDataDifferences()
        {
            var ai = Item(DifferenceItemType.Block, ChangeKind.Added).Configuration("FF", "AI_1").Block(256, 0x0101, 1, "AI_1")
                .Add(Item(DifferenceItemType.Parameter, ChangeKind.Changed).Parameter("OUT_SCALE", 11, 2, true, true));
            var pid = Item(DifferenceItemType.Block, ChangeKind.Changed).Configuration("FF", "PID_1").Block(300, 0x0108, 2, "PID_1");
            // The PDDTag here has trailing spaces, yet it is asserted as "DEV_A" below, so the
            // address tag is trimmed on the way in.
            var deviceA = Item(DifferenceItemType.Device, ChangeKind.Added).Configuration("FF", "DEV_A")
                .Device(new TCLAddressSpec("0011", "", 1, 0x20, "DEV_A  ", ""), 0x1E6D11, 0x0815, 3, 1).Add(ai);
            var deviceB = Item(DifferenceItemType.Device, ChangeKind.NotChanged).Configuration("FF", "DEV_B")
                .Device(new TCLAddressSpec("0022", "", 1, 0x21, "DEV_B", ""), 0x1E6D11, 0x0816, 1, 2).Add(pid);
            var link = Item(DifferenceItemType.H1Link, ChangeKind.Removed).Configuration("FF", "LINK_1")
                .Link(new TCLAddressSpec("", "", 1, 0, "", ""));
            // The source points at the AI block under DEV_A and the sink at the PID block under
            // DEV_B, so the connection belongs to both devices.
            var connection = Item(DifferenceItemType.Connection, ChangeKind.Added)
                .Add(Item(DifferenceItemType.ConnectionSource, ChangeKind.Added).Configuration("FF", "AI_1.OUT").Endpoint("OUT", ai))
                .Add(Item(DifferenceItemType.ConnectionSink, ChangeKind.Added).Configuration("FF", "PID_1.IN").Endpoint("IN", pid));
            // The root's own kind, Changed, is what AlarmConfigurationChange reports.
            var report = Item(DifferenceItemType.Device, ChangeKind.Changed).Add(deviceA).Add(deviceB).Add(link).Add(connection);

            var notification = Deliver(0, report);
            var differences = notification.LoadedDataDiff;

            Assert.Equal(TAPIError.Success, notification.Error);
            Assert.Equal(ChangeKind.Changed, differences.AlarmConfigurationChange);
            // The connection is not among the root items: only the two devices and the link are,
            // in report order.
            Assert.Equal(new[] { "DEV_A", "DEV_B", "LINK_1" }, differences.RootItems.ConvertAll(i => i.UserTag));
            var a = Assert.IsAssignableFrom<IDifferenceDevice>(differences.RootItems[0]);
            var b = Assert.IsAssignableFrom<IDifferenceDevice>(differences.RootItems[1]);
            Assert.Equal((DifferenceItemType.Device, ChangeKind.Added, "FF", "DEV_A", (byte)0x20), (a.ItemType, a.Kind, a.ApplicationId, a.Address.PDDTag, a.Address.Node));
            Assert.Equal((0x1E6D11u, (ushort)0x0815, (byte)3, (byte)1), (a.DeviceTypeIdentification.ulManufacId, a.DeviceTypeIdentification.unDevType, a.DeviceTypeIdentification.DevRev, a.DeviceTypeIdentification.DDRev));
            Assert.Equal((ushort)1, Assert.IsAssignableFrom<IDifferenceH1Link>(differences.RootItems[2]).Address.LinkID);
            var aiBlock = Assert.IsAssignableFrom<IDifferenceBlock>(Assert.Single(a.Children));
            // Children link back to the same parent object.
            Assert.Same(a, aiBlock.Parent);
            Assert.Equal((256u, (ushort)0x0101, (ushort)1, "AI_1"), (aiBlock.BlockInfo.Index, aiBlock.BlockInfo.Profile, aiBlock.BlockInfo.ProfileRevision, aiBlock.BlockInfo.Tag));
            var parameter = Assert.IsAssignableFrom<IDifferenceParameter>(Assert.Single(aiBlock.Children));
            Assert.Equal(("OUT_SCALE", 11u, 2u, true, true), (parameter.Name, parameter.Index, parameter.SubIndex, parameter.IsIndexRelative(), parameter.IsStructuredParameter()));
            var pidBlock = Assert.IsAssignableFrom<IDifferenceBlock>(Assert.Single(b.Children));

            var conn = Assert.Single(differences.Connections);
            Assert.Equal(ChangeKind.Added, conn.Kind);
            Assert.True(conn.Source.IsSource());
            Assert.Equal(("OUT", "AI_1.OUT"), (conn.Source.Name, conn.Source.UserTag));
            // Assert.Same shows the endpoint refers to the very block object from the tree, not to
            // a second wrapper.
            Assert.Same(aiBlock, conn.Source.AssociatedFunctionBlock);
            var sink = Assert.Single(conn.Sinks);
            Assert.False(sink.IsSource());
            Assert.Same(pidBlock, sink.AssociatedFunctionBlock);
            // DeviceConnections finds the connection from either end: the source's device and the
            // sink's device.
            Assert.Same(conn, Assert.Single(differences.DeviceConnections(a)));
            Assert.Same(conn, Assert.Single(differences.DeviceConnections(b)));
            Assert.Same(conn.Source, Assert.Single(differences.FunctionBlockConnectionEndpoints(aiBlock)));
            Assert.Same(sink, Assert.Single(differences.FunctionBlockConnectionEndpoints(pidBlock)));

            // The walk gave back every reference it took: the report and its items go with the last release.
            Assert.Equal(2u, ai.AddRef());
            // Drops the reference just taken so that the report's final Release can reach zero.
            ai.Release();
            Assert.Equal(0u, report.Release());
        }

        [Fact]
        public void NullReportGivesEmptyDifferencesWithTheError()
        {
            // ItemNotFound with a null report still raises the event, carrying the error and empty
            // differences.
            var notification = Deliver((uint)TAPIError.ItemNotFound, null);

            Assert.Equal(TAPIError.ItemNotFound, notification.Error);
            Assert.Equal(ChangeKind.NotChanged, notification.LoadedDataDiff.AlarmConfigurationChange);
            Assert.Empty(notification.LoadedDataDiff.RootItems);
            Assert.Empty(notification.LoadedDataDiff.Connections);
        }

        [Fact]
        public void ItemOfUnknownKindIsLeftOutWithItsChildren()
        {
            // An item of type 99 wraps a device tagged HIDDEN, and only DEV_A reaches RootItems,
            // so the whole branch is dropped.
            var report = Item(DifferenceItemType.Device, ChangeKind.NotChanged)
                .Add(new DiffItem(99, (uint)ChangeKind.Added).Add(Item(DifferenceItemType.Device, ChangeKind.Added).Configuration("FF", "HIDDEN")))
                .Add(Item(DifferenceItemType.Device, ChangeKind.Added).Configuration("FF", "DEV_A"));

            var notification = Deliver(0, report);

            Assert.Equal("DEV_A", Assert.Single(notification.LoadedDataDiff.RootItems).UserTag);
            // Release reaching zero shows the skipped branch gave its references back too.
            Assert.Equal(0u, report.Release());
        }
    }
}
