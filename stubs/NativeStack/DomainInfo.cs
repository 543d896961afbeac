// Stands in for the native fieldbus stack: a domain description it reports when a software download
// is prepared (behind IBLDomainInfo). It holds the values it was created with; the stand-in reads no
// device.

namespace RENNELIX
{
    /// <summary>
    /// One domain description: manufacturer, device family and type, revisions, software revision
    /// and name, domain name and multidomain instance. The strings are native copies that live as
    /// long as the object.
    /// </summary>
    internal unsafe class DomainInfo : StandInObject
    {
        private sbyte* _manufacturerID;
        private sbyte* _deviceFamily;
        private sbyte* _deviceType;
        private readonly byte _deviceRevision;
        private readonly byte _ddRevision;
        private sbyte* _softwareRevision;
        private sbyte* _softwareName;
        private sbyte* _domainName;
        private sbyte* _multidomainInstance;

        internal DomainInfo(string manufacturerID, string deviceFamily, string deviceType, byte deviceRevision, byte ddRevision, string softwareRevision, string softwareName, string domainName, string multidomainInstance)
        {
            _manufacturerID = Module1.NewString(manufacturerID);
            _deviceFamily = Module1.NewString(deviceFamily);
            _deviceType = Module1.NewString(deviceType);
            _deviceRevision = deviceRevision;
            _ddRevision = ddRevision;
            _softwareRevision = Module1.NewString(softwareRevision);
            _softwareName = Module1.NewString(softwareName);
            _domainName = Module1.NewString(domainName);
            _multidomainInstance = Module1.NewString(multidomainInstance);
        }

        internal uint GetDomainInfo(sbyte** ppszManufacturerID, sbyte** ppszDeviceFamily, sbyte** ppszDeviceType, byte* pDeviceRevision, byte* pDDRevision, sbyte** ppszSoftwareRevision, sbyte** ppszSoftwareName, sbyte** ppszDomainName, sbyte** ppszMultidomainInstance)
        {
            *ppszManufacturerID = _manufacturerID;
            *ppszDeviceFamily = _deviceFamily;
            *ppszDeviceType = _deviceType;
            *pDeviceRevision = _deviceRevision;
            *pDDRevision = _ddRevision;
            *ppszSoftwareRevision = _softwareRevision;
            *ppszSoftwareName = _softwareName;
            *ppszDomainName = _domainName;
            *ppszMultidomainInstance = _multidomainInstance;
            return (uint)TAPIError.Success;
        }

        protected override void Destroy()
        {
            Module1.delete(_manufacturerID);
            Module1.delete(_deviceFamily);
            Module1.delete(_deviceType);
            Module1.delete(_softwareRevision);
            Module1.delete(_softwareName);
            Module1.delete(_domainName);
            Module1.delete(_multidomainInstance);
            _manufacturerID = _deviceFamily = _deviceType = _softwareRevision = _softwareName = _domainName = _multidomainInstance = null;
        }
    }
}
