/*
 * Checks three small helpers: the live list status bit decoder, whether bulk import info carries
 * device info, and the argument check in TErrorDescription.
 */
using RENNELIX.Common;
using RENNELIX.DDImport;
using RENNELIX.LibraryManager;
using RENNELIX.LiveList;
using Xunit;

namespace RENNELIX.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void DeviceStatusBitsDecode()
        {
            // A status of 0 has no fault bit set, so the device and the port count as present.
            Assert.True(TDeviceStatusBitDecoder.IsH1DevicePresent(0));
            Assert.False(TDeviceStatusBitDecoder.IsH1DevicePresent((uint)libde4fffdlnagdll.Livelist_StatusBits.LIVELIST_STS_NO_COMPATIBILITY));
            Assert.False(TDeviceStatusBitDecoder.IsHSEDevicePresent((uint)libde4fffdlnagdll.Livelist_StatusBits.LIVELIST_STS_NO_HSE));
            Assert.True(TDeviceStatusBitDecoder.IsLinkingDeviceSecondary((uint)libde4fffdlnagdll.Livelist_StatusBits.LIVELIST_STS_PRIMARY_SECONDARY_CAPIO));
            Assert.True(TDeviceStatusBitDecoder.IsPortPresent(0));
            Assert.False(TDeviceStatusBitDecoder.IsPortPresent((uint)libde4fffdlnagdll.Livelist_StatusBits.LIVELIST_STS_NO_COM_PORT));
            Assert.False(TDeviceStatusBitDecoder.IsPortPresent((uint)libde4fffdlnagdll.Livelist_StatusBits.LIVELIST_STS_COM_PORT_LENGTH));
            // Only the duplicate-node and duplicate-link-id bits are set, so DuplicatePDTag reads
            // false on the same value.
            var duplicates = (uint)(libde4fffdlnagdll.Livelist_StatusBits.LIVELIST_STS_DUPLICATE_NODES | libde4fffdlnagdll.Livelist_StatusBits.LIVELIST_STS_DUPLICATE_LINK_IDS);
            Assert.True(TDeviceStatusBitDecoder.DuplicateNodes(duplicates));
            Assert.False(TDeviceStatusBitDecoder.DuplicatePDTag(duplicates));
            Assert.True(TDeviceStatusBitDecoder.DuplicateLinkID(duplicates));
        }

        [Fact]
        public void BulkImportInfoTellsWhetherDeviceInfoIsGiven()
        {
            // The four-argument constructor defines device info even when both values are 0; the
            // two-argument constructor leaves it undefined.
            Assert.True(new TDDBulkImportInfo("a.ffo", E_LM_N_STATION_TYPE_FAMILY.LM_N_UNDEFINED_STATION, 0, 0).IsDeviceInfoDefined());
            Assert.False(new TDDBulkImportInfo("a.ffo", E_LM_N_STATION_TYPE_FAMILY.LM_N_UNDEFINED_STATION).IsDeviceInfoDefined());
        }

        [Fact]
        public void FmsErrorDescriptionNeedsItsErrorInfo()
        {
            // Flagging an FMS error without error info throws InvalidArgument; without the flag a
            // null info is accepted and FMSError stays null.
            Assert.Equal(TAPIError.InvalidArgument, Assert.Throws<TAPIException>(() => new TErrorDescription("x", true, null)).Error);
            Assert.Null(new TErrorDescription("x", false, null).FMSError);
        }
    }
}
