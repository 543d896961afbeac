// Stands in for the native fieldbus stack: a component that keeps the listeners registered with it
// and the environment it was created under. It talks to no device.

using System.Collections.Generic;

namespace RENNELIX
{
    /// <summary>
    /// A component of the stand-in stack. It keeps the listener interfaces (the IBLBase* of the
    /// library's callback objects) registered with it, in registration order, borrowed (no
    /// reference is taken: the library removes a listener before it frees it); the component
    /// reports through them.
    /// </summary>
    internal unsafe class StackComponent : StandInObject
    {
        private readonly List<nint> _listeners = new List<nint>();

        /// <summary>
        /// The values 1 to 4 of the environment the component was created under (component path,
        /// common data path, user data path, default configuration file); null under the standard
        /// environment. The component factory sets it.
        /// </summary>
        internal IReadOnlyList<string> Environment { get; set; }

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

        /// <summary>
        /// Reports an information to every registered listener, taken as a messager's callback
        /// object (TIBLErrorImpl): for the components whose listeners are messagers only.
        /// </summary>
        protected void ReportInformation(uint code, string appId, string description)
        {
            Report(false, code, appId, description);
        }

        /// <summary>
        /// Reports an error to every registered listener, taken as a messager's callback object
        /// (TIBLErrorImpl): for the components whose listeners are messagers only.
        /// </summary>
        protected void ReportError(uint code, string appId, string description)
        {
            Report(true, code, appId, description);
        }

        private void Report(bool error, uint code, string appId, string description)
        {
            nint[] listeners;
            lock (_listeners)
            {
                listeners = _listeners.ToArray();
            }
            sbyte* nativeAppId = Module1.NewString(appId);
            sbyte* nativeDescription = Module1.NewString(description);
            foreach (nint listener in listeners)
            {
                if (error)
                {
                    Module1.OnError((TIBLErrorImpl*)listener, code, nativeAppId, nativeDescription);
                }
                else
                {
                    Module1.OnInformation((TIBLErrorImpl*)listener, code, nativeAppId, nativeDescription);
                }
            }
            Module1.delete(nativeDescription);
            Module1.delete(nativeAppId);
        }
    }
}
