// Stands in for the native fieldbus stack: interface IBLEnumerator.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLEnumerator of the stand-in stack: a list of native objects.
    /// </summary>
    public unsafe struct IBLEnumerator
    {
        internal nint _object;

        public uint GetCount(uint* pulCount)
        {
            return StandInObject.Of<Enumerator>(_object).GetCount(pulCount);
        }

        public uint GetItem(uint ulIndex, IBLBase** ppItem)
        {
            return StandInObject.Of<Enumerator>(_object).GetItem(ulIndex, ppItem);
        }
    }
}
