using System;
using RENNELIX;
using RENNELIX.FFConverter;

namespace RENNELIX.Example
{
    /// <summary>
    /// Shows a few jobs of the library: converting FF data to and from its wire form.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            using (var converter = new TFFConverter())
            {
                var buffer = new TDataBuffer(8);
                buffer.WriteFloatingPoint(converter.Marshal, 0, 42.5f);
                buffer.WriteUnsigned32(converter.Marshal, 4, 0xCAFE);
                Console.WriteLine("wire form: " + BitConverter.ToString(buffer.ReadByteArray(0, 8)));
                Console.WriteLine("value:     " + buffer.ReadFloatingPoint(converter.UnMarshal, 0) + ", 0x" + buffer.ReadUnsigned32(converter.UnMarshal, 4).ToString("X"));
                Console.WriteLine("'TAG-1' is ISO 646: " + TFFConverter.IsValidISO646String("TAG-1"));
            }
        }
    }
}
