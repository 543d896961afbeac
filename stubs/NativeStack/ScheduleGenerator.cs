// Stands in for the native fieldbus stack: its schedule generator (behind IBLScheduleGen2). It has
// no real scheduler: it reads the project file it is given and answers from whether it could.

using RENNELIX.Codegen;

namespace RENNELIX
{
    /// <summary>
    /// The schedule generator of the stand-in stack.
    /// </summary>
    internal unsafe class ScheduleGenerator : ProjectGenerator
    {
        /// <summary>
        /// Builds the schedule of the given project with the given strategy: reads the project
        /// file; the status says whether it could (see ReadProject).
        /// </summary>
        internal uint BuildSchedule(SCG_STRATEGY strategy, sbyte* projectFilePath)
        {
            byte[] project;
            uint status = ReadProject(projectFilePath, out project);
            return status;
        }
    }
}
