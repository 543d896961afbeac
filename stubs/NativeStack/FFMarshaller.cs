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
        /// Drops the wire bytes collected so far. Returns Success.
        /// </summary>
        internal uint Reset()
        {
            NativeMemory.Free(_buffer);
            _buffer = null;
            _size = 0;
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Appends the wire form of the value of FF type typeCode held in host form in the size
        /// bytes at pData. Returns InvalidArgument for an unknown type code or a size that is not the
        /// type's, InvalidPointer for a null pData, else Success.
        /// </summary>
        internal uint Marshal(int typeCode, byte* pData, uint size)
        {
            int typeSize = FFWireFormat.SizeOf(typeCode);
            if (typeSize < 0 || (typeSize > 0 && size != (uint)typeSize))
            {
                return (uint)TAPIError.InvalidArgument;
            }
            if (pData == null && size != 0)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            _buffer = (byte*)NativeMemory.Realloc(_buffer, _size + size);
            FFWireFormat.Convert(typeCode, pData, _buffer + _size, size);
            _size += size;
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Gives the wire bytes collected since the last Reset: *ppData points to them (valid until
        /// the next Reset or Marshal) and *pSize is their count. Returns InvalidPointer for a null
        /// argument, else Success.
        /// </summary>
        internal uint GetBuffer(byte** ppData, uint* pSize)
        {
            if (ppData == null || pSize == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppData = _buffer;
            *pSize = _size;
            return (uint)TAPIError.Success;
        }

        protected override void Destroy()
        {
            Reset();
        }
    }
}
