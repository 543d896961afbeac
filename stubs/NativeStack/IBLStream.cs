// Stands in for the native fieldbus stack: interface IBLStream.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLStream of the stand-in stack: a stream of bytes (see ByteStream).
    /// </summary>
    public unsafe struct IBLStream
    {
        internal nint _object;

        public uint GetSize(uint* pulSize)
        {
            return StandInObject.Of<ByteStream>(_object).GetSize(pulSize);
        }

        public uint Read(byte* pBuffer, uint ulSize, uint* pulRead)
        {
            return StandInObject.Of<ByteStream>(_object).Read(pBuffer, ulSize, pulRead);
        }
    }
}
