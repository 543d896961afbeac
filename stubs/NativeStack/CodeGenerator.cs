// Stands in for the native fieldbus stack: its code generator (behind IBLCodeGen2). It has no real
// code generator: it reads the project file it is given, answers from whether it could and reports
// that through the registered messagers.

using RENNELIX.Codegen;

namespace RENNELIX
{
    /// <summary>
    /// The code generator of the stand-in stack.
    /// </summary>
    internal unsafe class CodeGenerator : ProjectGenerator
    {
        /// <summary>
        /// Generates the code of the given project with the given strategy: reads the project file
        /// and reports it (see Generate); the status says whether it could.
        /// </summary>
        internal uint Codegen(SCG_STRATEGY strategy, sbyte* projectFilePath)
        {
            return Generate("CodeGen", "Codegen", strategy, projectFilePath);
        }

        /// <summary>
        /// Checks whether the given project can be generated with the given strategy: reads the
        /// project file and reports it (see Generate); the status says whether it could.
        /// </summary>
        internal uint Check(SCG_STRATEGY strategy, sbyte* projectFilePath)
        {
            return Generate("CodeGen", "Check", strategy, projectFilePath);
        }
    }
}
