namespace RENNELIX.SoftwareDownload
{
    /// <summary>
    /// Result of the Prepare Identify phase
    /// </summary>
    public enum E_SW_DL_PREPARE_RESULT
    {
		/// <summary>
		/// Write request returns resp code not equal to 0
		/// </summary>
		INVALID_WRITE_RSP_RETURNED_FOR_ACTIVATE              = 0x00000100,
		/// <summary>
        /// Class 2 is not supported, this is deprecated in FF-562
        /// </summary>
        CLASS_2_NOT_SUPPORTED                                = 0x00000200,
        /// <summary>
        /// multi domain device
        /// </summary>
        MULTI_DOMAIN_DEVICE                                  = 0x00000400,
		/// <summary>
        /// single domain device
        /// </summary>
        SINGLE_DOMAIN_DEVICE                                 = 0x00000800,
        /// <summary>
        /// These values are single bits that can be combined with the others in this enum. Unlike
        /// the others, the three internal ones at the low end are set by this layer itself.
        /// </summary>
        READ_MULTIDOMAIN_SUMMARY_FAILED                      = 0x00001000,
        /// <summary>
        /// Reading the multi-domain summary, the multi-domain descriptor and the domain descriptor
        /// each get their own bit, so a caller can tell which read failed.
        /// </summary>
        READ_MULTIDOMAIN_DESCRIPTOR_FAILED                   = 0x00002000,
        /// <summary>
        /// The domain descriptor read failure stays apart from the activated domain header failure
        /// just below, which uses the next bit.
        /// </summary>
        READ_DOMAIN_DESCRIPTOR_FAILED						 = 0x00004000,
        /// <summary>
        /// MultiDomainDirectory.Activated_DDL_index 
        /// read failed
        /// </summary>
        READ_ACTIVATED_DOMAIN_HEADER_FAILED                  = 0x00008000,
        /// <summary>
        /// error is due to class 3 OD access failure
        /// </summary>
        INTERNAL_ERROR                                       = 0x00010000,
        /// <summary>
        /// data indicates inconsistency in the device or class3 OD
        /// </summary>
        INVALID_DATA                                         = 0x00020000,
		/// <summary>
		/// Write request returns resp code not equal to 0
		/// </summary>
        INVALID_WRITE_RSP_RETURNED_FOR_PREPARE               = 0x00000080,
		/// <summary>
		/// Unable to read the download property
		/// </summary>
        READ_DWNLD_PROPERTY_FAILED                           = 0x00000040,
        /// <summary>
        /// software download option not supported
        /// </summary>
        SOFTWARE_DOWNLOAD_NOT_SUPPORTED                      = 0x00000020,
		/// <summary>
		/// Reading the Software Management Support failed
		/// </summary>
        READ_SM_SUPPORT_FAILED                               = 0x00000010,
		/// <summary>
		/// Unable to read the SMIB Directory
		/// </summary>
        READ_SMIB_DIRECTORY_FAILED                           = 0x00000008,
		/// <summary>
		/// Unable to read OD_Header
		/// </summary>
        GET_OD_HEADER_FAILED                                 = 0x00000004,       // internal
		/// <summary>
		/// Unable to establish connection with the device
		/// </summary>
        OPEN_CONNECTION_FAILED                               = 0x00000002,       // internal
		/// <summary>
		/// Device not present in Tag Descriptor list
		/// </summary>
        DEVICE_NOT_PRESENT                                   = 0x00000001        // internal
                          
    }


}
