namespace RENNELIX.Codegen
{
    /// <summary>
    /// Native schedule generation strategy.
    /// </summary>
    public enum SCG_STRATEGY
    {
        SCG_STRATEGY_FULL,
        SCG_STRATEGY_FAST
    }
}
