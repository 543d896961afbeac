namespace RENNELIX.CommLayer
{
    /// <summary>
    /// Comm-layer service an error belongs to.
    /// </summary>
    public enum TService
    {
    }
}
