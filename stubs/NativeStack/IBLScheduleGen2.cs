// Stands in for the native fieldbus stack: interface IBLScheduleGen2.

using RENNELIX.Codegen;

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLScheduleGen2 of the stand-in stack.
    /// </summary>
    public unsafe struct IBLScheduleGen2
    {
        internal nint _object;

        /// <summary>
        /// Registers a listener (the IBLBase* of a callback object) with the component.
        /// </summary>
        public uint AddListener(IBLBase* pListener)
        {
            return StandInObject.Of<StackComponent>(_object).AddListener(pListener);
        }

        /// <summary>
        /// Unregisters a listener registered with AddListener.
        /// </summary>
        public uint RemoveListener(IBLBase* pListener)
        {
            return StandInObject.Of<StackComponent>(_object).RemoveListener(pListener);
        }

        /// <summary>
        /// Builds the schedule of the project file at pszProjectFilePath with the given strategy.
        /// </summary>
        public uint BuildSchedule(SCG_STRATEGY strategy, sbyte* pszProjectFilePath)
        {
            return StandInObject.Of<ScheduleGenerator>(_object).BuildSchedule(strategy, pszProjectFilePath);
        }
    }
}
