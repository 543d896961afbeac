/*
 * Runs three separate demos in turn: it writes a float and an unsigned value into a buffer and
 * reads them back through the converter's marshal and unmarshal sides, prints each validation
 * finding for an HSE property set, and builds a schedule from a temporary project file while
 * printing the stack's messages.
 */
using System;
using System.IO;
using RENNELIX;
using RENNELIX.Codegen;
using RENNELIX.CommLayer;
using RENNELIX.FFConverter;

namespace RENNELIX.Example
{
    /// <summary>
    /// Shows a few jobs of the library: converting FF data to and from its wire form, checking HSE
    /// properties, and building a schedule with the messages the stack reports.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            using (var converter = new TFFConverter())
            {
                // The eight bytes hold the 4-byte float at offset 0 and the 4-byte unsigned value
                // at offset 4.
                var buffer = new TDataBuffer(8);
                buffer.WriteFloatingPoint(converter.Marshal, 0, 42.5f);
                buffer.WriteUnsigned32(converter.Marshal, 4, 0xCAFE);
                Console.WriteLine("wire form: " + BitConverter.ToString(buffer.ReadByteArray(0, 8)));
                Console.WriteLine("value:     " + buffer.ReadFloatingPoint(converter.UnMarshal, 0) + ", 0x" + buffer.ReadUnsigned32(converter.UnMarshal, 4).ToString("X"));
            }

            var hse = new THseProperties { LocIpAddr1 = "224.0.0.5" };
            var findings = hse.ValidateProperties();
            // The null test skips the loop when no enumerator is returned.
            while (findings != null && findings.MoveNext())
            {
                Console.WriteLine("HSE properties: " + ((THsePropertiesValidationResult)findings.Current).Result);
            }

            string project = Path.Combine(Path.GetTempPath(), "example.ffd");
            File.WriteAllText(project, "H1 project");
            using (var codeGen = new TCodeGen())
            {
                // The handler is attached before BuildSchedule, so messages raised during the
                // build are printed.
                codeGen.Messager.MessageEvent += message => Console.WriteLine("stack " + message.Category + ": " + message.Description);
                codeGen.BuildSchedule(project);
            }
            File.Delete(project);
        }
    }
}
