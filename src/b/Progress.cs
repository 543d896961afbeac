namespace b
{
    /// <summary>
    /// Progress of the module's start-up stages (vtables, native, process and app-domain
    /// initialisation).
    /// </summary>
    internal static class Progress
    {
        internal enum State
        {
            NotStarted
        }
    }
}
