// Stands in for the native fieldbus stack: the FF wire form of the data types that the
// marshaller and unmarshaller convert.

using System;

namespace RENNELIX
{
    /// <summary>
    /// Converts values between host form and FF wire form (big-endian), per FF type code.
    /// </summary>
    internal static unsafe class FFWireFormat
    {
        internal const int Boolean = 1;
        internal const int Integer8 = 2;
        internal const int Integer16 = 3;
        internal const int Integer32 = 4;
        internal const int Unsigned8 = 5;
        internal const int Unsigned16 = 6;
        internal const int Unsigned32 = 7;
        internal const int FloatingPoint = 8;
        internal const int VisibleString = 9;
        internal const int OctetString = 10;
        internal const int Date = 11;
        internal const int TimeOfDay = 12;
        internal const int TimeDifference = 13;
        internal const int BitString = 14;
        internal const int TimeValue = 21;

        /// <summary>
        /// The size in bytes of a value of the type (host and wire form alike); 0 for the types
        /// whose size the caller gives (VisibleString, OctetString, BitString); -1 for an unknown
        /// type code.
        /// </summary>
        internal static int SizeOf(int typeCode)
        {
            switch (typeCode)
            {
                case Boolean:
                case Integer8:
                case Unsigned8:
                    return 1;
                case Integer16:
                case Unsigned16:
                    return 2;
                case Integer32:
                case Unsigned32:
                case FloatingPoint:
                    return 4;
                case Date:
                    return 7;
                case TimeOfDay:
                case TimeDifference:
                    return 6;
                case TimeValue:
                    return 8;
                case VisibleString:
                case OctetString:
                case BitString:
                    return 0;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Converts size bytes of a value of the type from host to wire form or back; both
        /// directions are the same conversion. Numbers (integers, floating point, time value, bit
        /// strings of 1, 2 or 4 bytes) change their byte order; Date changes that of its
        /// millisecond count (2 bytes) and keeps its five single-byte fields; TimeOfDay and
        /// TimeDifference change that of their millisecond count (4 bytes) and day count (2 bytes);
        /// strings are copied; Boolean TRUE (anything but 0) becomes 0xFF.
        /// </summary>
        internal static void Convert(int typeCode, byte* source, byte* target, uint size)
        {
            switch (typeCode)
            {
                case Boolean:
                    target[0] = source[0] != 0 ? (byte)0xFF : (byte)0x00;
                    break;
                case Date:
                    ToOtherOrder(source, target, 2);
                    Copy(source + 2, target + 2, 5);
                    break;
                case TimeOfDay:
                case TimeDifference:
                    ToOtherOrder(source, target, 4);
                    ToOtherOrder(source + 4, target + 4, 2);
                    break;
                case VisibleString:
                case OctetString:
                    Copy(source, target, size);
                    break;
                default:
                    ToOtherOrder(source, target, size);
                    break;
            }
        }

        /// <summary>
        /// Copies a number of size bytes between host order and big-endian order.
        /// </summary>
        private static void ToOtherOrder(byte* source, byte* target, uint size)
        {
            if (!BitConverter.IsLittleEndian)
            {
                Copy(source, target, size);
                return;
            }
            for (uint i = 0; i < size; i++)
            {
                target[size - 1 - i] = source[i];
            }
        }

        private static void Copy(byte* source, byte* target, uint size)
        {
            for (uint i = 0; i < size; i++)
            {
                target[i] = source[i];
            }
        }
    }
}
