// Stands in for the native fieldbus stack: interface IBLLoader.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLoader of the stand-in stack.
    /// </summary>
    public unsafe struct IBLLoader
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
        /// Gives the loader the download options and connect retries of a loader properties object
        /// (the library's LoaderProperties).
        /// </summary>
        public uint SetLoaderProperties(IBLBase* pProperties)
        {
            return StandInObject.Of<DeviceLoader>(_object).SetLoaderProperties(pProperties);
        }
    }
}
