namespace b
{
    /// <summary>
    /// Marks this module: Module1.GetModuleHandle resolves method tokens against the module of this type.
    /// </summary>
    internal class ThisModule
    {
    }
}
