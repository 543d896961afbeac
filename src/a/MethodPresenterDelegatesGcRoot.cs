namespace a
{
    /// <summary>
    /// GC root slot inside a native object: holds the GC handle to its TMethodPresenterDelegates. Module1's GcRoot* functions read and write it.
    /// </summary>
    internal struct MethodPresenterDelegatesGcRoot
    {
    }
}
