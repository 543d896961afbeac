namespace RENNELIX.Codegen
{
    /// <summary>
    /// Strategy of the schedule and code generation.
    /// </summary>
    public enum TSCGStrategy
    {
        Full,
        Fast
    }
}
