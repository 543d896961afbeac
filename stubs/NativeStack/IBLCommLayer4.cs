// Stands in for the native fieldbus stack: interface IBLCommLayer4.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLCommLayer4 of the stand-in stack.
    /// </summary>
    public unsafe struct IBLCommLayer4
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
        /// Writes the handle the stack gave the comm layer to *phCLHandle.
        /// </summary>
        public uint GetHandle(uint* phCLHandle)
        {
            return StandInObject.Of<HseCommLayer>(_object).GetHandle(phCLHandle);
        }
    }
}
