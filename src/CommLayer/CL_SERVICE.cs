namespace RENNELIX.CommLayer
{
    /// <summary>
    /// Native comm-layer service.
    /// </summary>
    public enum CL_SERVICE
    {
    }
}
