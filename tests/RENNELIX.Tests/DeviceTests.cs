/*
 * TDevicePersistence is read after its native double is released. TDevice is fed an enumerator of
 * VFD instances, and reference counts on two query doubles show which one Dispose let go.
 */
using System.Collections.Generic;
using RENNELIX.LibraryManager;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// Devices and device persistence as the library manager builds them from native objects, and
    /// what a device releases on Dispose.
    /// </summary>
    public unsafe class DeviceTests
    {
        [Fact]
        public void DevicePersistenceReadsIdentificationAndPaths()
        {
            var native = new DevicePersistence(0x001151, 0x0007, 3, 2, 1, "/lib/010101.cff", "/lib/0302.ffo", "/lib/0302.sy5", null, "/lib/0302.xml");
            var persistence = new TDevicePersistence(native.Interface<IBLLMDevicePersistence>());
            // The native object is released right after wrapping, so the assertions show the
            // values stay readable once that reference is given up.
            native.Release();

            Assert.Equal(0x001151u, persistence.DeviceIdentification.ulManufacId);
            Assert.Equal((ushort)0x0007, persistence.DeviceIdentification.unDevType);
            Assert.Equal((byte)3, persistence.DeviceIdentification.DevRev);
            Assert.Equal((byte)2, persistence.DeviceIdentification.DDRev);
            Assert.Equal((byte)1, persistence.DeviceIdentification.CFFRev);
            Assert.Equal("/lib/010101.cff", persistence.CapabilityFilePath);
            Assert.Equal("/lib/0302.ffo", persistence.DDBinaryFilePath);
            Assert.Equal("/lib/0302.sy5", persistence.DDSymbolFilePath);
            // The ninth constructor argument was null, and the property stays null.
            Assert.Null(persistence.XMLCapabilityFilePath);
            Assert.Equal("/lib/0302.xml", persistence.XMLDDFilePath);
        }

        [Fact]
        public void DisposeDisposesOnlyTheTypeOfTheFirstFBAPInstance()
        {
            var fbapQuery = new DDSDeviceQuery(1);
            var otherQuery = new DDSDeviceQuery(2);
            // Each query gets an extra reference so that the count left after Dispose can be read
            // from Release.
            fbapQuery.AddRef();
            otherQuery.AddRef();
            var other = new TVFDInstance();
            other.VFDTypeInst = new TFBAPVFD(otherQuery.Interface<IBLDDSDeviceQuery3>());
            var fbap = new TVFDInstance();
            fbap.VFDType = CFF_N_VFDTYPE.CFF_N_VFDTYPE_FBAP_VFD;
            fbap.VFDTypeInst = new TFBAPVFD(fbapQuery.Interface<IBLDDSDeviceQuery3>());
            // A null entry and an instance with the default VFDType come before the FBAP one, and
            // Dispose must step over the null without throwing.
            var instances = new List<TVFDInstance> { null, other, fbap };
            var device = new TDevice(instances.GetEnumerator(), null, null, 0, null, 0, null, null, true, false);

            device.Dispose();

            // Release gives 0 here and 1 on the other query, so Dispose dropped one reference on
            // the FBAP query and none on the other.
            Assert.Equal(0u, fbapQuery.Release());
            Assert.Equal(1u, otherQuery.Release());
        }
    }
}
