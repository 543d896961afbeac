namespace RENNELIX.SoftwareDownload
{
	/// <summary>
	/// Results of the current Download Activity
	/// </summary>
	public enum E_SW_DL_DOWNLOAD_RESULT
	{
		/// <summary>
		/// Internal error occured
		/// </summary>
		INTERNAL                                             = int.MinValue,
		/// <summary>
		/// Connection is aborted due to exception/error
		/// </summary>
		CONNECTION_ABORTED                                   = 0x40000000,
		/// <summary>
		/// Invalid data is being written
		/// </summary>
		DATA_INVALID                                         = 0x20000000,
        /// <summary>
        /// While reading DomainDescriptor error occurred, ErrorCode field has the
        /// return code of the transaction
        /// </summary>
        READ_FAILED_ERRORCODE_DOMAINDESCRIPTOR               = 0x00010000,
        /// <summary>
        /// Each value except INTERNAL is a single bit, so a download result can carry several of
        /// these at once and must be tested by masking rather than by equality. The four values
        /// from here follow the activate and prepare steps: the connection is lost, or the device
        /// is inactive, after that step.
        /// </summary>
        NO_CONNECTION_AFTER_ACTIVATION                       = 0x00008000,
        DEVICE_INACTIVE_AFTER_ACTIVATION                     = 0x00004000,
        NO_CONNECTION_AFTER_PREPARE                          = 0x00002000,
        DEVICE_INACTIVE_AFTER_PREPARE                        = 0x00001000,
        /// <summary>
        /// The general download failure sits above the descriptor write and read errors in the bit
        /// order, so masking for it does not also match them.
        /// </summary>
        DOWNLOAD_FAILED                                      = 0x00000800,
        /// <summary>
        /// Unable to write DomainDescriptor to device
        /// </summary>
        WRITE_FAILED_DOMAIN_DESCRIPTOR                       = 0x00000400, 
        /// <summary>
        /// Unable to read DomainDescriptor to device
        /// </summary>
        READ_FAILED_DOMAIN_DESCRIPTOR                        = 0x00000200, 
        /// <summary>
        /// MultiDomainDescriptor write and read failures use their own bits, apart from the
        /// DomainDescriptor ones above.
        /// </summary>
        WRITE_FAILED_MULTIDOMAIN_DESCRIPTOR                  = 0x00000100,
        READ_FAILED_MULTIDOMAIN_DESCRIPTOR                   = 0x00000080,
        /// <summary>
        /// The three NOT_DWNLD flags report the state found in the DomainDescriptor, one bit for
        /// each unexpected state.
        /// </summary>
        DOMAIN_DESCRIPTOR_NOT_DWNLD_OK                       = 0x00000040,
        DOMAIN_DESCRIPTOR_NOT_DWNLD_READY                    = 0x00000020,
        DOMAIN_DESCRIPTOR_NOT_DWNLD_NOT_READY                = 0x00000010,
		/// <summary>
		/// The current step can only be executed from the MultiDomainDescriptor DLStatus = 0
		/// </summary>
		MULTIDOMAIN_DESCRIPTOR_NOT_IDLE                      = 0x00000008,
        /// <summary>
        /// The current step can only be executed when Download has been initiated by SwDlPrepare and before SwDlActivate (MultiDomain directory.DLStatus=1)
        /// </summary>
        MULTIDOMAIN_DESCRIPTOR_NOT_BEGIN                     = 0x00000004,
		/// <summary>
		/// Connection to device is not established; terminate the application
		/// </summary>
		NO_CONNECTION										 = 0x00000002,
		/// <summary>
		/// Device is not active in the configuration; the application continues download
		/// with the other devices, as applicable
		/// </summary>
		INACTIVE_DEVICE										 = 0x00000001
	}

}
