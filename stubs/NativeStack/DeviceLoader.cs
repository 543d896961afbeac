// Stands in for the native fieldbus stack: its loader (behind IBLLoader). It downloads to no device:
// it keeps the loader properties it is given.

namespace RENNELIX
{
    /// <summary>
    /// The loader of the stand-in stack. Its listeners are download callback objects.
    /// </summary>
    internal unsafe class DeviceLoader : StackComponent
    {
        /// <summary>
        /// The download options of the last loader properties given (0 until then).
        /// </summary>
        internal uint Option { get; private set; }

        /// <summary>
        /// The connect retries of the last loader properties given (0 until then).
        /// </summary>
        internal uint Retries { get; private set; }

        /// <summary>
        /// Takes the options and retries of the given loader properties object, read through its
        /// getters (the object itself is not kept). Returns InvalidPointer for a null pProperties,
        /// else Success.
        /// </summary>
        internal uint SetLoaderProperties(IBLBase* pProperties)
        {
            if (pProperties == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            Option = Module1.GetOption((LoaderProperties*)pProperties);
            Retries = Module1.GetRetries((LoaderProperties*)pProperties);
            return (uint)TAPIError.Success;
        }
    }
}
