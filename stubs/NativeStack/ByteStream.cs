// Stands in for the native fieldbus stack: a stream it hands to a callback (behind IBLStream), e.g.
// an export result. It holds the bytes it was created with.

namespace RENNELIX
{
    /// <summary>
    /// A stream of bytes read from its start.
    /// </summary>
    internal unsafe class ByteStream : StandInObject
    {
        private readonly byte[] _bytes;
        private uint _position;

        internal ByteStream(byte[] bytes)
        {
            _bytes = (byte[])bytes.Clone();
        }

        internal uint GetSize(uint* pulSize)
        {
            return Copy((uint)_bytes.Length, pulSize);
        }

        /// <summary>
        /// Copies up to ulSize bytes from the current position and moves past them; *pulRead gets
        /// the number copied (0 at the end).
        /// </summary>
        internal uint Read(byte* pBuffer, uint ulSize, uint* pulRead)
        {
            if (pBuffer == null || pulRead == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            uint count = System.Math.Min(ulSize, (uint)_bytes.Length - _position);
            for (uint i = 0; i < count; i++)
            {
                pBuffer[i] = _bytes[_position + i];
            }
            _position += count;
            *pulRead = count;
            return (uint)TAPIError.Success;
        }
    }
}
