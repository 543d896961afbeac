// Stands in for the native fieldbus stack: the reference-counted object behind its interfaces.

using System.Runtime.InteropServices;
using System.Threading;

namespace RENNELIX
{
    /// <summary>
    /// An object of the stand-in stack. Its native interface pointer is one allocation holding a GC
    /// handle to the object; the creator holds the first reference.
    /// </summary>
    internal abstract unsafe class StandInObject
    {
        private int _references = 1;

        private IBLBase* _interface;

        internal static StandInObject Of(nint handle)
        {
            return (StandInObject)GCHandle.FromIntPtr(handle).Target;
        }

        internal static T Of<T>(nint handle) where T : StandInObject
        {
            return (T)Of(handle);
        }

        /// <summary>
        /// The object's native interface pointer, as the interface type T.
        /// </summary>
        internal T* Interface<T>() where T : unmanaged
        {
            if (_interface == null)
            {
                _interface = (IBLBase*)Module1.@new((uint)sizeof(nint));
                _interface->_object = GCHandle.ToIntPtr(GCHandle.Alloc(this));
            }
            return (T*)_interface;
        }

        internal uint AddRef()
        {
            return (uint)Interlocked.Increment(ref _references);
        }

        internal uint Release()
        {
            var count = Interlocked.Decrement(ref _references);
            if (count == 0)
            {
                Destroy();
                if (_interface != null)
                {
                    GCHandle.FromIntPtr(_interface->_object).Free();
                    Module1.delete(_interface);
                    _interface = null;
                }
            }
            return (uint)count;
        }

        /// <summary>
        /// Releases what the object holds when its last reference goes.
        /// </summary>
        protected virtual void Destroy()
        {
        }

        /// <summary>
        /// Writes value to *pValue, as the getters of the stand-in's objects do. Returns
        /// InvalidPointer for a null pValue, else Success.
        /// </summary>
        protected static uint Copy<T>(T value, T* pValue) where T : unmanaged
        {
            if (pValue == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *pValue = value;
            return (uint)TAPIError.Success;
        }
    }
}
