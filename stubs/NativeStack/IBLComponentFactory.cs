// Stands in for the native fieldbus stack: interface IBLComponentFactory.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLComponentFactory of the stand-in stack: creates the components'
    /// interfaces (see ComponentFactory).
    /// </summary>
    public unsafe struct IBLComponentFactory
    {
        internal nint _object;

        /// <summary>
        /// Creates the FF device-info object; *ppDeviceInfo gets its interface with one reference.
        /// </summary>
        public uint CreateFFDeviceInfo(IBLFFDeviceInfo** ppDeviceInfo)
        {
            return StandInObject.Of<ComponentFactory>(_object).CreateFFDeviceInfo(ppDeviceInfo);
        }
    }
}
