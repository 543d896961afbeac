// Stands in for the native fieldbus stack: a component that keeps the listeners registered with it.

using System.Collections.Generic;

namespace RENNELIX
{
    /// <summary>
    /// A component of the stand-in stack. It keeps the listener interfaces (the IBLBase* of the
    /// library's callback objects) registered with it, in registration order; the component reports
    /// through them.
    /// </summary>
    internal unsafe class StackComponent : StandInObject
    {
        private readonly List<nint> _listeners = new List<nint>();

        /// <summary>
        /// The registered listeners, in registration order.
        /// </summary>
        internal IReadOnlyList<nint> Listeners
        {
            get { return _listeners; }
        }

        /// <summary>
        /// Registers a listener. A null listener gives InvalidPointer.
        /// </summary>
        internal uint AddListener(IBLBase* listener)
        {
            if (listener == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            lock (_listeners)
            {
                _listeners.Add((nint)listener);
            }
            return (uint)TAPIError.Success;
        }

        /// <summary>
        /// Unregisters a listener registered before. A listener that is not registered gives
        /// ItemNotFound.
        /// </summary>
        internal uint RemoveListener(IBLBase* listener)
        {
            lock (_listeners)
            {
                if (!_listeners.Remove((nint)listener))
                {
                    return (uint)TAPIError.ItemNotFound;
                }
            }
            return (uint)TAPIError.Success;
        }
    }
}
