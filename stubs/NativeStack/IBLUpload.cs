// Stands in for the native fieldbus stack: interface IBLUpload.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLUpload of the stand-in stack.
    /// </summary>
    public unsafe struct IBLUpload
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
    }
}
