/*
 * Runs the schedule builder, checker and code generator of TCodeGen against a three-byte project
 * file in a temporary folder and against a file that does not exist. It checks the messages they
 * send through the shared Messager. Readable projects give informational messages naming the
 * strategy and the byte count. The missing file throws ItemNotFound and also sends an error
 * message carrying that code. Disposing the generator must let go of both its code-generation and
 * schedule-generation interfaces.
 */
using System.Collections.Generic;
using System.IO;
using RENNELIX.Codegen;
using RENNELIX.Common;
using Xunit;

namespace RENNELIX.Tests
{
    public unsafe class CodeGenTests
    {
        [Fact]
        public void GeneratorsReadTheProjectAndReportThroughTheMessager()
        {
            // A random folder under the temp path keeps runs apart; the finally block deletes it
            // with its contents.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string project = Path.Combine(folder, "plant.ffd");
                string missing = Path.Combine(folder, "missing.ffd");
                File.WriteAllBytes(project, new byte[] { 1, 2, 3 });
                var codeGen = new TCodeGen();
                var codeGenInterface = codeGen.GetCodeGenInterface();
                // The schedule generator interface is read from the _iblScheduleGen field by name
                // so its release can be checked after Dispose.
                var scheduleGenInterface = Stack.Field(codeGen, "_iblScheduleGen");
                var codeGenStack = Stack.Hold(codeGenInterface);
                var scheduleGenStack = Stack.Hold(scheduleGenInterface);
                var messages = new List<TCITMessage>();
                codeGen.Messager.MessageEvent += messages.Add;

                // BuildSchedule takes no strategy and reports SCG_STRATEGY_FULL, Check2 reports
                // the FAST strategy it is given, and Codegen reports FULL.
                codeGen.BuildSchedule(project);
                codeGen.Check2(TSCGStrategy.Fast, project);
                var error = Assert.Throws<TAPIException>(() => codeGen.Codegen(missing));

                Assert.Equal(TAPIError.ItemNotFound, error.Error);
                Assert.Equal(new[] { TCITMessageCategory.informational, TCITMessageCategory.informational, TCITMessageCategory.error },
                    messages.ConvertAll(m => m.Category));
                // The first message names the schedule generator and the other two the code
                // generator, though all three arrive on one Messager.
                Assert.Equal(new[] { "ScheduleGen", "CodeGen", "CodeGen" }, messages.ConvertAll(m => m.AppId));
                Assert.Equal("BuildSchedule (SCG_STRATEGY_FULL): project " + project + " read, 3 bytes", messages[0].Description);
                Assert.Equal("Check (SCG_STRATEGY_FAST): project " + project + " read, 3 bytes", messages[1].Description);
                Assert.Equal("Codegen (SCG_STRATEGY_FULL): project " + missing + " cannot be read", messages[2].Description);
                // The error message's Code is the numeric value of the same TAPIError the
                // exception carries.
                Assert.Equal((uint)TAPIError.ItemNotFound, messages[2].Code);
                codeGen.Dispose();
                Stack.AssertLetGo(codeGenStack, codeGenInterface);
                Stack.AssertLetGo(scheduleGenStack, scheduleGenInterface);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
