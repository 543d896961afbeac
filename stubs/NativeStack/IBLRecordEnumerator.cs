// Stands in for the native fieldbus stack: interface IBLRecordEnumerator.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLRecordEnumerator of the stand-in stack: the fields of an FF record.
    /// </summary>
    public unsafe struct IBLRecordEnumerator
    {
        internal nint _object;

        public uint GetCount(uint* pulCount)
        {
            return StandInObject.Of<RecordEnumerator>(_object).GetCount(pulCount);
        }

        public uint GetField(uint ulIndex, int* piFFType, uint* pulSize, sbyte** ppszName, byte** ppData)
        {
            return StandInObject.Of<RecordEnumerator>(_object).GetField(ulIndex, piFFType, pulSize, ppszName, ppData);
        }
    }
}
