namespace RENNELIX
{
    /// <summary>
    /// The library's own native callback object for description updates (TDDSDescriptionObserver). Opaque: Module1 reaches its fields by offset (interface, reference count, GC root of the delegates, one slot per delegate), and the native stack calls it through Module1's On... functions.
    /// </summary>
    public struct TDescriptionObserverImpl
    {
    }
}
