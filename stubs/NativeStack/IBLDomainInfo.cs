// Stands in for the native fieldbus stack: the interface of the domain information items it hands
// to the software download prepare callback (no interface name for them appears in the library;
// named here).

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDomainInfo of the stand-in stack: one domain description of a device
    /// (see DomainInfo). The strings are borrowed from the object.
    /// </summary>
    public unsafe struct IBLDomainInfo
    {
        internal nint _object;

        public uint GetDomainInfo(sbyte** ppszManufacturerID, sbyte** ppszDeviceFamily, sbyte** ppszDeviceType, byte* pDeviceRevision, byte* pDDRevision, sbyte** ppszSoftwareRevision, sbyte** ppszSoftwareName, sbyte** ppszDomainName, sbyte** ppszMultidomainInstance)
        {
            return StandInObject.Of<DomainInfo>(_object).GetDomainInfo(ppszManufacturerID, ppszDeviceFamily, ppszDeviceType, pDeviceRevision, pDDRevision, ppszSoftwareRevision, ppszSoftwareName, ppszDomainName, ppszMultidomainInstance);
        }
    }
}
