namespace RENNELIX.Assignment
{
    /// <summary>
    /// Native live-list service.
    /// </summary>
    public enum LL_SERVICE
    {
    }
}
