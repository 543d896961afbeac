// Stands in for the native fieldbus stack: interface IBLMarshal.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLMarshal of the stand-in stack (see FFMarshaller).
    /// </summary>
    public unsafe struct IBLMarshal
    {
        internal nint _object;

        /// <summary>
        /// Drops the wire bytes collected so far.
        /// </summary>
        public uint Reset()
        {
            return StandInObject.Of<FFMarshaller>(_object).Reset();
        }

        /// <summary>
        /// Appends the wire form of the value of FF type typeCode held in host form in the size
        /// bytes at pData.
        /// </summary>
        public uint Marshal(int typeCode, byte* pData, uint size)
        {
            return StandInObject.Of<FFMarshaller>(_object).Marshal(typeCode, pData, size);
        }

        /// <summary>
        /// Gives the wire bytes collected since the last Reset (valid until the next Reset or
        /// Marshal) and their count.
        /// </summary>
        public uint GetBuffer(byte** ppData, uint* pSize)
        {
            return StandInObject.Of<FFMarshaller>(_object).GetBuffer(ppData, pSize);
        }
    }
}
