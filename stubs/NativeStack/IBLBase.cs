// Stands in for the native fieldbus stack: the base interface of its objects.

namespace RENNELIX
{
    /// <summary>
    /// Base interface of the stand-in stack's objects. Every interface struct of the stand-in holds
    /// one GC handle to the object that does its work, so any of them can be cast to IBLBase*.
    /// The last Release frees the object.
    /// </summary>
    public unsafe struct IBLBase
    {
        internal nint _object;

        public uint AddRef()
        {
            return StandInObject.Of(_object).AddRef();
        }

        public uint Release()
        {
            return StandInObject.Of(_object).Release();
        }
    }
}
