// Stands in for the native fieldbus stack: the FF unmarshaller behind IBLUnmarshal.

using System.Runtime.InteropServices;

namespace RENNELIX
{
    /// <summary>
    /// The stand-in stack's FF unmarshaller: reads values in FF wire form from the caller's buffer,
    /// one after the other, and gives each in host form.
    /// </summary>
    internal unsafe class FFUnmarshaller : StandInObject
    {
        /// <summary>
        /// The caller's wire bytes not read yet; borrowed, so the caller keeps them alive.
        /// </summary>
        private byte* _wire;
        private uint _wireSize;

        private byte* _value;

        /// <summary>
        /// Sets the wire bytes to read: size bytes at pData. Returns Success.
        /// </summary>
        internal uint SetBuffer(byte* pData, uint size)
        {
            _wire = pData;
            _wireSize = size;
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Reads the next value of FF type typeCode from the wire bytes and gives it in host form:
        /// *ppValue points to it (valid until the next Unmarshal) and *pSize is its size. length is
        /// the size of the host value for the types whose size the caller gives: the bit string's
        /// width, the octet string's length, and for a visible string its characters plus a
        /// terminating zero. Returns InvalidPointer for a null argument, InvalidArgument for an
        /// unknown type code, a zero visible string length or too few wire bytes, else Success.
        /// </summary>
        internal uint Unmarshal(int typeCode, uint length, byte** ppValue, uint* pSize)
        {
            if (ppValue == null || pSize == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            int typeSize = FFWireFormat.SizeOf(typeCode);
            if (typeSize < 0 || (typeCode == FFWireFormat.VisibleString && length == 0))
            {
                return (uint)TAPIError.InvalidArgument;
            }
            uint size = typeSize > 0 ? (uint)typeSize : length;
            uint wireSize = typeCode == FFWireFormat.VisibleString ? size - 1 : size;
            if (wireSize > _wireSize)
            {
                return (uint)TAPIError.InvalidArgument;
            }
            _value = (byte*)NativeMemory.Realloc(_value, size == 0 ? 1 : size);
            FFWireFormat.Convert(typeCode, _wire, _value, wireSize);
            if (typeCode == FFWireFormat.VisibleString)
            {
                _value[wireSize] = 0;
            }
            _wire += wireSize;
            _wireSize -= wireSize;
            *ppValue = _value;
            *pSize = size;
            return (uint)TAPIError.Success;
        }

        protected override void Destroy()
        {
            NativeMemory.Free(_value);
            _value = null;
        }
    }
}
