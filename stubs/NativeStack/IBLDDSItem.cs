// Stands in for the native fieldbus stack: interface IBLDDSItem.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSItem of the stand-in stack: an item of a device description.
    /// </summary>
    public unsafe struct IBLDDSItem
    {
        internal nint _object;

        /// <summary>
        /// Copies the item's name into pszOut; with *pSize 0 or no buffer it gives the size needed
        /// in *pSize.
        /// </summary>
        public uint GetName(sbyte* pszOut, uint* pSize)
        {
            return StandInObject.Of<DDSItem>(_object).GetName(pszOut, pSize);
        }
    }
}
