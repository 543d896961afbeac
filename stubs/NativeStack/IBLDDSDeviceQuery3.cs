// Stands in for the native fieldbus stack: interface IBLDDSDeviceQuery3.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSDeviceQuery3 of the stand-in stack: queries about a device instance
    /// and its function blocks. Pointers handed out carry a reference the caller releases.
    /// </summary>
    public unsafe struct IBLDDSDeviceQuery3
    {
        internal nint _object;

        /// <summary>
        /// Gets the handle of the device instance.
        /// </summary>
        public uint GetDeviceHandle(int* phDevice)
        {
            return StandInObject.Of<DDSDeviceQuery>(_object).GetDeviceHandle(phDevice);
        }

        /// <summary>
        /// Gets the number of function blocks of the device.
        /// </summary>
        public uint GetBlockCount(uint* pulCount)
        {
            return StandInObject.Of<DDSDeviceQuery>(_object).GetBlockCount(pulCount);
        }

        /// <summary>
        /// Gets handle, index, profile and profile revision of the block at ulIndex (from 0).
        /// </summary>
        public uint GetBlock(uint ulIndex, int* phBlock, uint* pulBlockIndex, ushort* punProfile, ushort* punProfileRev)
        {
            return StandInObject.Of<DDSDeviceQuery>(_object).GetBlock(ulIndex, phBlock, pulBlockIndex, punProfile, punProfileRev);
        }

        /// <summary>
        /// Copies the tag of the block at ulIndex into pszOut; with *pSize 0 or no buffer it gives
        /// the size needed in *pSize.
        /// </summary>
        public uint GetBlockTag(uint ulIndex, sbyte* pszOut, uint* pSize)
        {
            return StandInObject.Of<DDSDeviceQuery>(_object).GetBlockTag(ulIndex, pszOut, pSize);
        }

        /// <summary>
        /// Gets the query about the blocks of the device.
        /// </summary>
        public uint GetBlockQuery(IBLDDSBlockQuery2** ppBlockQuery)
        {
            return StandInObject.Of<DDSDeviceQuery>(_object).GetBlockQuery(ppBlockQuery);
        }
    }
}
