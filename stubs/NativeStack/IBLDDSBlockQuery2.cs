// Stands in for the native fieldbus stack: interface IBLDDSBlockQuery2.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSBlockQuery2 of the stand-in stack: queries about the blocks of a
    /// device description.
    /// </summary>
    public unsafe struct IBLDDSBlockQuery2
    {
        internal nint _object;

        /// <summary>
        /// Gets the parameter cache of block hBlock, updating its values itself when
        /// bUpdatingEnabled; the caller releases it.
        /// </summary>
        public uint GetParameterCache(int hBlock, bool bUpdatingEnabled, IBLPCBlockCache** ppBlockCache)
        {
            return StandInObject.Of<DDSBlockQuery>(_object).GetParameterCache(hBlock, bUpdatingEnabled, ppBlockCache);
        }
    }
}
