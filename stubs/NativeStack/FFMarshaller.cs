// Stands in for the native fieldbus stack: the FF marshaller behind IBLMarshal.

using System.Runtime.InteropServices;

namespace RENNELIX
{
    /// <summary>
    /// The stand-in stack's FF marshaller: converts values from host form to FF wire form and
    /// collects the wire bytes until Reset.
    /// </summary>
    internal unsafe class FFMarshaller : StandInObject
    {
        private byte* _buffer;
        private uint _size;

        /// <summary>
        /// Drops the wire bytes collected so far. Returns 0.
        /// </summary>
        internal uint Reset()
        {
            NativeMemory.Free(_buffer);
            _buffer = null;
            _size = 0;
            return 0;
        }

        /// <summary>
        /// Appends the wire form of the value of FF type typeCode held in host form in the size
        /// bytes at pData. Returns 4 for an unknown type code or a size that is not the type's, 3
        /// for a null pData, else 0.
        /// </summary>
        internal uint Marshal(int typeCode, byte* pData, uint size)
        {
            int typeSize = FFWireFormat.SizeOf(typeCode);
            if (typeSize < 0 || (typeSize > 0 && size != (uint)typeSize))
            {
                return 4;
            }
            if (pData == null && size != 0)
            {
                return 3;
            }
            _buffer = (byte*)NativeMemory.Realloc(_buffer, _size + size);
            FFWireFormat.Convert(typeCode, pData, _buffer + _size, size);
            _size += size;
            return 0;
        }

        /// <summary>
        /// Gives the wire bytes collected since the last Reset: *ppData points to them (valid until
        /// the next Reset or Marshal) and *pSize is their count. Returns 3 for a null argument, else
        /// 0.
        /// </summary>
        internal uint GetBuffer(byte** ppData, uint* pSize)
        {
            if (ppData == null || pSize == null)
            {
                return 3;
            }
            *ppData = _buffer;
            *pSize = _size;
            return 0;
        }

        protected override void Destroy()
        {
            Reset();
        }
    }
}
