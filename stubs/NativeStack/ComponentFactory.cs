// Stands in for the native fieldbus stack: the component factory that Module1.GetComponentFactory
// hands out.

namespace RENNELIX
{
    /// <summary>
    /// The stand-in stack's component factory. It keeps the environment it was created with (the
    /// library's custom environment object, or null for the standard environment) without taking a
    /// reference: the creator keeps that object alive until it has released the factory.
    /// </summary>
    internal unsafe class ComponentFactory : StandInObject
    {
        private IBLEnvironment* _environment;

        internal ComponentFactory(IBLEnvironment* environment)
        {
            _environment = environment;
        }

        /// <summary>
        /// Creates the FF device-info object; *ppDeviceInfo gets its interface with one reference.
        /// Returns 3 for a null ppDeviceInfo, else 0.
        /// </summary>
        internal uint CreateFFDeviceInfo(IBLFFDeviceInfo** ppDeviceInfo)
        {
            if (ppDeviceInfo == null)
            {
                return 3;
            }
            *ppDeviceInfo = new FFDeviceInfo().Interface<IBLFFDeviceInfo>();
            return 0;
        }
    }
}
