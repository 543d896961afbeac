// Stands in for the native fieldbus stack: its schedule generator (behind IBLScheduleGen2). It has
// no real scheduler: it reads the project file it is given, answers from whether it could and
// reports that through the registered messagers.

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
        /// file and reports it (see Generate); the status says whether it could.
        /// </summary>
        internal uint BuildSchedule(SCG_STRATEGY strategy, sbyte* projectFilePath)
        {
            return Generate("ScheduleGen", "BuildSchedule", strategy, projectFilePath);
        }
    }
}
