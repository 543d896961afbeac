namespace RENNELIX.SoftwareDownload
{
    /// <summary>
    /// Results of the Check Activities
    /// </summary>
    public enum E_SW_DL_CHECK_RESULT
	{
        /// <summary>
        /// Inconsistency in the header and device descriptors between DD revision
        /// </summary>
        INCONSISTENCY_HEADER_DESCRIPTOR_DD_REVISION          = 0x00004000, 
        /// <summary>
        /// Inconsistency in the header and device descriptors between device revision
        /// </summary>
        INCONSISTENCY_HEADER_DESCRIPTOR_DEVICE_REVISION      = 0x00002000, 
        /// <summary>
        /// Inconsistency in the name and header descriptors between software name and software file name.
        /// </summary>
        INCONSISTENCY_NAME_DESCRIPTOR_SOFTWARE_NAME          = 0x00001000,
        /// <summary>
        /// Inconsistency in the name descriptor between software revision and software file name
        /// </summary>
        INCONSISTENCY_NAME_DESCRIPTOR_SOFTWARE_REVISION      = 0x00000800,
        /// <summary>
        /// Inconsistency in the name and device descriptors between device type
        /// </summary>
        INCONSISTENCY_NAME_DESCRIPTOR_DEVICE_TYPE            = 0x00000400, 
        /// <summary>
        /// Inconsistency in the name and device descriptors between device family
        /// </summary>
        INCONSISTENCY_NAME_DESCRIPTOR_DEVICE_FAMILY          = 0x00000200, 
        /// <summary>
        /// Inconsistency in the name and device descriptors between manufacturer
        /// </summary>
        INCONSISTENCY_NAME_DESCRIPTOR_MANUFACTURER           = 0x00000100, 
        /// <summary>
        /// No Domain Descriptor with Id = 0xFF found in MultiDomainDirectory
        /// </summary>
        NO_DESCRIPTOR_DOMAIN_NAME_FOUND                      = 0x00000080, 
		/// <summary>
        /// Inconsistency in the name and header descriptors between DeviceID
        /// </summary>
        INCONSISTENCY_NAME_DEVICEID                          = 0x00000040,
        /// <summary>
        /// Inconsistency in the name and header descriptors between software revision
        /// </summary>
        INCONSISTENCY_NAME_HEADER_SOFTWARE_REVISION          = 0x00000020,
		/// <summary>
        /// Inconsistency in the name and header descriptors between software name
        /// </summary>
        INCONSISTENCY_NAME_HEADER_SOFTWARE_NAME              = 0x00000010, 
		/// <summary>
        /// Inconsistency in the name and header descriptors between domain name
        /// </summary>
        INCONSISTENCY_NAME_HEADER_DOMAIN_NAME                = 0x00000008, 
        /// <summary>
        /// Inconsistency in the name and header descriptors between device type
        /// </summary>
        INCONSISTENCY_NAME_HEADER_DEVICE_TYPE                = 0x00000004, 
        /// <summary>
        /// Inconsistency in the name and header descriptors between device family
        /// </summary>
        INCONSISTENCY_NAME_HEADER_DEVICE_FAMILY              = 0x00000002, 
        /// <summary>
        /// Inconsistency in the name and header descriptors between manufacturer
        /// </summary>
        INCONSISTENCY_NAME_HEADER_MANUFACTURER               = 0x00000001  
    }

}
