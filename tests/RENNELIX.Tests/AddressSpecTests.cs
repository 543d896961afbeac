/*
 * Checks the address-spec and find-tag factories of several components (clear, assignment, reset,
 * replacement, H1 comm layer). Each factory call is compared on all six address fields at once,
 * which shows the fields each service fills and the ones it leaves at empty or zero. The H1 comm
 * layer test also checks the four find-tag property factories, where each fills only its own tag
 * fields.
 */
using RENNELIX.Assignment;
using RENNELIX.Common;
using RENNELIX.Clear;
using RENNELIX.CommLayerH1;
using RENNELIX.LiveList;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// The address and find-tag factories fill the fields each service uses and leave the rest
    /// empty.
    /// </summary>
    public class AddressSpecTests
    {
        /// <summary>
        /// HSETag is always expected empty, because none of these factories sets it.
        /// </summary>
        private static void AssertAddress(TCLAddressSpec address, string deviceId, string host, ushort linkId, byte node, string pdTag)
        {
            // The values are compared as boxed objects, so linkId and node must keep their ushort
            // and byte types. A boxed int 3 is not equal to a boxed ushort 3, and the comparison
            // would fail.
            Assert.Equal(new object[] { deviceId, host, linkId, node, pdTag, "" },
                new object[] { address.DeviceID, address.HostString, address.LinkID, address.Node, address.PDDTag, address.HSETag });
        }

        [Fact]
        public void ComponentsBuildTheAddressesOfTheirServices()
        {
            using (var clear = new TClear())
            {
                // An HSE device address carries only the host and device ID. Link and node stay 0.
                AssertAddress(clear.NewAddressSpecHSEDevice("10.0.0.1", "DEV"), "DEV", "10.0.0.1", 0, 0, "");
                // The port address adds link 3. The H1-device-over-HSE address then adds node 20
                // on top of that.
                AssertAddress(clear.NewAddressSpecPort("10.0.0.1", "DEV", 3), "DEV", "10.0.0.1", 3, 0, "");
                AssertAddress(clear.NewHSEAddressSpecH1Device("10.0.0.1", "DEV", 3, 20), "DEV", "10.0.0.1", 3, 20, "");
                // The pure H1 address has no host, so HostString stays empty.
                AssertAddress(clear.NewH1AddressSpecH1Device("DEV", 3, 20), "DEV", "", 3, 20, "");
            }
            using (var assignment = new TAssignmentH1())
            {
                // The assignment addresses never set a host. Only the is-device-present address
                // carries node 20.
                AssertAddress(assignment.NewAddressSpecForIsPortPresent("DEV", 3), "DEV", "", 3, 0, "");
                AssertAddress(assignment.NewAddressSpecForIsDevicePresent(3, "DEV", 20), "DEV", "", 3, 20, "");
                AssertAddress(assignment.NewAddressSpecForClearAssignDevice("DEV", 3), "DEV", "", 3, 0, "");
            }
            using (var reset = new TResetDevice())
            {
                // Reset is addressed by link and node alone. Device ID and host stay empty.
                AssertAddress(reset.NewAddressSpecForResetDevice(3, 20), "", "", 3, 20, "");
            }
            using (var replacement = new TDeviceReplacement())
            {
                // Replacement addresses carry the PD tag instead of a device ID.
                AssertAddress(replacement.NewHSEAddressSpecForIsDeviceReplaceable("10.0.0.1", 3, 20, "PT"), "", "10.0.0.1", 3, 20, "PT");
                AssertAddress(replacement.NewH1AddressSpecForIsDeviceReplaceable(3, 20, "PT"), "", "", 3, 20, "PT");
            }
        }

        [Fact]
        public void H1CommLayerBuildsAddressesAndFindTagQueries()
        {
            // The H1 comm layer is built over FFusb properties with the FFusb comm layer id.
            using (var commLayer = new TH1CommLayer(new TFFusbNetworkAccessProperties(), TH1CommLayer.FFusbCommLayerId))
            {
                AssertAddress(commLayer.NewAddressSpecForIdentify(3, 20), "", "", 3, 20, "");
                // The assign address carries only the device ID. Link and node are 0.
                AssertAddress(commLayer.NewAddressSpecForAssign("DEV"), "DEV", "", 0, 0, "");
                AssertAddress(commLayer.NewAddressSpecForConnection(20), "", "", 0, 20, "");
                AssertAddress(commLayer.NewAddressSpecForFindTag(3), "", "", 3, 0, "");

                var byTag = commLayer.NewFindTagPropertiesPDTag("PT");
                var byVfd = commLayer.NewFindTagPropertiesVFDTag("PT", "VFD");
                var byBlock = commLayer.NewFindTagPropertiesBlockTag("AI1");
                var byElement = commLayer.NewFindTagPropertiesElement("AI1", 7);
                // The element id is compared as 0u because the field is uint.
                Assert.Equal(new object[] { "PT", "", "", 0u }, new object[] { byTag._pdTag, byTag._vfdTag, byTag._fbTag, byTag._elementId });
                Assert.Equal(new object[] { "PT", "VFD", "" }, new object[] { byVfd._pdTag, byVfd._vfdTag, byVfd._fbTag });
                Assert.Equal(new object[] { "", "AI1", 0u }, new object[] { byBlock._pdTag, byBlock._fbTag, byBlock._elementId });
                // The element query fills the block tag and element id 7.
                Assert.Equal(new object[] { "AI1", 7u }, new object[] { byElement._fbTag, byElement._elementId });
            }
        }
    }
}
