/*
 * Builds one device through the library manager from an identification, an address and two block
 * descriptions. It then checks the device, its FBAP VFD's block list, a non-updating parameter
 * cache and the informational message the manager's messager raises for each build. A second build
 * with the flag false and no blocks shows how that message text changes.
 */
using System.Collections.Generic;
using RENNELIX.Common;
using RENNELIX.LibraryManager;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class LibraryManagerTests
    {
        [Fact]
        public void DeviceInstanceIsBuiltFromItsIdentificationAddressAndBlocks()
        {
            var manager = new TLibraryManager();
            var iface = manager.GetLibraryInterface();
            // Hold is paired with AssertLetGo at the end, which runs only after the device and the
            // manager have been disposed.
            var stack = Stack.Hold(iface);
            var messages = new List<TCITMessage>();
            // Messages are collected from here on, so messages[0] belongs to the first build and
            // messages[1] to the second.
            manager.Messager.MessageEvent += messages.Add;
            var identification = new TDeviceIdentification(0x1E6D11, 0x0008, 3, 1);
            var address = new TCLAddressSpec("DEV", "", 3, 20, "PT101", "");
            var blocks = new List<TBlockConnectionInfo> { new TBlockConnectionInfo(400, 0x0101, 1, "AI1"), new TBlockConnectionInfo(600, 0x0108, 2, "PID1") };

            var device = manager.GetDeviceInstance(identification, address, true, blocks.GetEnumerator());

            Assert.Same(identification, device.DeviceIdentification);
            Assert.Same(address, device.AddressSpec);
            var enumerator = device.GetVFDInstanceEnumerator();
            Assert.True(enumerator.MoveNext());
            Assert.Equal(CFF_N_VFDTYPE.CFF_N_VFDTYPE_FBAP_VFD, enumerator.Current.VFDType);
            var vfd = (TFBAPVFD)enumerator.Current.VFDTypeInst;
            // Each TBlockConnectionInfo maps in order to Tag, ulIndex, unProfile and unProfileRev;
            // for example (400, 0x0101, 1, "AI1") gives "AI1", 400, 0x0101, 1.
            Assert.Equal(new object[] { "AI1", 400u, (ushort)0x0101, (ushort)1 },
                new object[] { vfd.DDSBlockList[0].Tag, vfd.DDSBlockList[0].ulIndex, vfd.DDSBlockList[0].unProfile, vfd.DDSBlockList[0].unProfileRev });
            Assert.Equal(new object[] { "PID1", 600u, (ushort)0x0108, (ushort)2 },
                new object[] { vfd.DDSBlockList[1].Tag, vfd.DDSBlockList[1].ulIndex, vfd.DDSBlockList[1].unProfile, vfd.DDSBlockList[1].unProfileRev });
            using (var cache = vfd.DDSBlockList[1].GetParameterCache(false))
            using (cache.Observer)
            {
                Assert.False(cache.UpdatingEnabled);
            }
            var message = messages[0];
            Assert.Equal(TCITMessageCategory.informational, message.Category);
            Assert.EndsWith(": manufacturer 0x1E6D11, type 0x0008, revision 3, DD revision 1, link 3 node 20, 2 blocks, online, notifiers registered", message.Description);
            // Flag false and a null enumerator give "0 blocks, offline, no notifiers", where true
            // and two blocks gave "2 blocks, online, notifiers registered".
            using (var device2 = manager.GetDeviceInstance2(identification, address, false, null))
            {
                Assert.EndsWith("node 20, 0 blocks, offline, no notifiers", messages[1].Description);
            }
            device.Dispose();
            manager.Dispose();
            Stack.AssertLetGo(stack, iface);
        }
    }
}
