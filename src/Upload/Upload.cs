using System;
using RENNELIX;

namespace RENNELIX.Upload
{
    /// <summary>
    /// Delegate which is used for informing the user about progress while uploading.
    /// </summary>
    public delegate void TUploadNotificationHandler(TUploadEvent uploadEvent);

    /// <summary>
    /// The current type of the upload event
    /// </summary>
    public enum UploadEventType
    {
        /// <summary>
        /// Upload complete, blocks are ready to be loaded.
        /// </summary>
        UploadComplete = 6,

        /// <summary>
        /// Upload error occurred.
        /// </summary>
        UploadError = 5,

        /// <summary>
        /// Progress indication while uploading the items.
        /// </summary>
        ItemsUploadProgress = 4,

        /// <summary>
        /// Finished uploading the block infos for all the network blocks.
        /// </summary>
        BlockInfosUploadFinished = 3,

        /// <summary>
        /// Finished uploading the topology.
        /// </summary>
        TopologyUploadFinished = 2,

        /// <summary>
        /// Upload has started.
        /// </summary>
        UploadStarted = 1
    }

    /// <summary>
    /// Types of errors that can be returned from the upload process.
    /// </summary>
    public enum EnumUploadErrorType
    {
        /// <summary>
        /// Block is executing within FMS. Upload is aborted.
        /// </summary>
        BlockFMSError = 3,

        /// <summary>
        /// Error in network stack.
        /// Upload has failed.
        /// </summary>
        NetworkError = 2,

        /// <summary>
        /// FMS error occured during execution of upload. Upload has failed.
        /// </summary>
        FMSError = 1
    }


    /// <summary>
    /// Types of upload contents.
    /// </summary>
    public enum UploadContent
    {
        /// <summary>
        /// Everything: Topology, BlockInfo, BlockParameters, BlockConnections, AlarmConfiguration.
        /// </summary>
        All = 0,

        /// <summary>
        /// AlarmConfiguration - process alarm level and FBUserGranted instance count.
        /// </summary>
        AlarmConfiguration = 16,

        /// <summary>
        /// BlockConnections
        /// </summary>
        BlockConnections = 8,

        /// <summary>
        /// BlockParameters
        /// </summary>
        BlockParameters = 4,

        /// <summary>
        /// BlockInfo
        /// </summary>
        BlockInfo = 2,

        /// <summary>
        /// Topology
        /// </summary>
        Topology = 1,
    }

    /// <summary>
    /// Types of filters that can be applied on the network stack.
    /// </summary>
    public enum UploadFilterType
    {
        /// <summary>
        /// IP address of the device devices in the network installation.
        /// </summary>
        IPAddress = 0,

        /// <summary>
        /// Link ID filter.
        /// </summary>
        LinkId = 1,

        /// <summary>
        /// Node Address(PD-Tag or LAS value) of the device in the network installation.
        /// </summary>
        NodeAddress = 2
    }

    /// <summary>
    /// Responses to the validation of an upload filter.
    /// </summary>
    public enum UploadFilterValidationResult
    {
        /// <summary>
        /// VFD valid. 
        /// </summary>
        Valid = 0,

        /// <summary>
        /// Filter type is HSE/TCP but the IP address is not in the supported format (AAA:BBB:CCC:DDD).
        /// </summary>
        InvalidIPAddress = 2,

        /// <summary>
        /// Filter type is not supported by the current configuration.
        /// </summary>
        FilterTypeNotSupported = 1,

        /// <summary>
        /// Invalid HSE/TCP IP address: Null.
        /// </summary>
        InvalidIPNull = 3,

        /// <summary>
        /// Invalid HSE/TCP IP address: Multicast.
        /// </summary>
        InvalidIPMulticast = 4,

        /// <summary>
        /// Invalid HSE/TCP IP address: Broadcast.
        /// </summary>
        InvalidIPBroadcast = 5
    }
}
