// Stands in for the native fieldbus stack: the interface of the upload error information it hands
// to the upload callback (no interface name for it appears in the library; named here).

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLUploadErrorInfo of the stand-in stack: error type, address, FF error and,
    /// where a block is involved, the block information (see UploadErrorInfo). What it hands out is
    /// borrowed from the object.
    /// </summary>
    public unsafe struct IBLUploadErrorInfo
    {
        internal nint _object;

        public uint GetErrorType(uint* pErrorType)
        {
            return StandInObject.Of<UploadErrorInfo>(_object).GetErrorType(pErrorType);
        }

        public uint GetAddress(IBLBase** ppAddress)
        {
            return StandInObject.Of<UploadErrorInfo>(_object).GetAddress(ppAddress);
        }

        public uint GetErrorInfo(IBLFFErrorInfo** ppErrorInfo)
        {
            return StandInObject.Of<UploadErrorInfo>(_object).GetErrorInfo(ppErrorInfo);
        }

        /// <summary>
        /// ItemNotFound when the error involves no block.
        /// </summary>
        public uint GetBlockInformation(sbyte** ppszTagName, sbyte** ppszItemName, uint* pIndex, uint* pSubIndex)
        {
            return StandInObject.Of<UploadErrorInfo>(_object).GetBlockInformation(ppszTagName, ppszItemName, pIndex, pSubIndex);
        }
    }
}
