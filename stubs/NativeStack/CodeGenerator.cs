// Stands in for the native fieldbus stack: its code generator (behind IBLCodeGen2). It has no real
// code generator: it reads the project file it is given and answers from whether it could.

using RENNELIX.Codegen;

namespace RENNELIX
{
    /// <summary>
    /// The code generator of the stand-in stack.
    /// </summary>
    internal unsafe class CodeGenerator : ProjectGenerator
    {
        /// <summary>
        /// Generates the code of the given project with the given strategy: reads the project file;
        /// the status says whether it could (see ReadProject).
        /// </summary>
        internal uint Codegen(SCG_STRATEGY strategy, sbyte* projectFilePath)
        {
            byte[] project;
            uint status = ReadProject(projectFilePath, out project);
            return status;
        }

        /// <summary>
        /// Checks whether the given project can be generated with the given strategy: reads the
        /// project file; the status says whether it could (see ReadProject).
        /// </summary>
        internal uint Check(SCG_STRATEGY strategy, sbyte* projectFilePath)
        {
            byte[] project;
            uint status = ReadProject(projectFilePath, out project);
            return status;
        }
    }
}
