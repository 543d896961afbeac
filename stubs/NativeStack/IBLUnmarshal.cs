// Stands in for the native fieldbus stack: interface IBLUnmarshal.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLUnmarshal of the stand-in stack (see FFUnmarshaller).
    /// </summary>
    public unsafe struct IBLUnmarshal
    {
        internal nint _object;

        /// <summary>
        /// Sets the wire bytes to read (borrowed: the caller keeps them alive while it reads).
        /// </summary>
        public uint SetBuffer(byte* pData, uint size)
        {
            return StandInObject.Of<FFUnmarshaller>(_object).SetBuffer(pData, size);
        }

        /// <summary>
        /// Reads the next value of FF type typeCode and gives it in host form (valid until the next
        /// Unmarshal) with its size; length is the host size for the types whose size the caller
        /// gives.
        /// </summary>
        public uint Unmarshal(int typeCode, uint length, byte** ppValue, uint* pSize)
        {
            return StandInObject.Of<FFUnmarshaller>(_object).Unmarshal(typeCode, length, ppValue, pSize);
        }
    }
}
