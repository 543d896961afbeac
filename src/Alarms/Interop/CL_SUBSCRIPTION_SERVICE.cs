namespace RENNELIX.Alarms.Interop
{
    /// <summary>
    /// Native subscription service an alarm error belongs to.
    /// </summary>
    public enum CL_SUBSCRIPTION_SERVICE
    {
    }
}
