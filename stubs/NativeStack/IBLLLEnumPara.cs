// Stands in for the native fieldbus stack: interface IBLLLEnumPara.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLLEnumPara of the stand-in stack: the bus parameters of a read result, a
    /// list of IBLLLPara objects (an Enumerator of them).
    /// </summary>
    public unsafe struct IBLLLEnumPara
    {
        internal nint _object;

        public uint GetCount(uint* pulCount)
        {
            return StandInObject.Of<Enumerator>(_object).GetCount(pulCount);
        }

        /// <summary>
        /// The parameter at ulIndex, borrowed (no reference added).
        /// </summary>
        public uint GetItem(uint ulIndex, IBLLLPara** ppPara)
        {
            return StandInObject.Of<Enumerator>(_object).GetItem(ulIndex, (IBLBase**)ppPara);
        }
    }
}
