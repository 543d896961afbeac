// Stands in for the native fieldbus stack: interface IBLCodeGen2.

using RENNELIX.Codegen;

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLCodeGen2 of the stand-in stack.
    /// </summary>
    public unsafe struct IBLCodeGen2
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
        /// Generates the code of the project file at pszProjectFilePath with the given strategy.
        /// </summary>
        public uint Codegen(SCG_STRATEGY strategy, sbyte* pszProjectFilePath)
        {
            return StandInObject.Of<CodeGenerator>(_object).Codegen(strategy, pszProjectFilePath);
        }

        /// <summary>
        /// Checks whether the project file at pszProjectFilePath can be generated with the given
        /// strategy.
        /// </summary>
        public uint Check(SCG_STRATEGY strategy, sbyte* pszProjectFilePath)
        {
            return StandInObject.Of<CodeGenerator>(_object).Check(strategy, pszProjectFilePath);
        }
    }
}
