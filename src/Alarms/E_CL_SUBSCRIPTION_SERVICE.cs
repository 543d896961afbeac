namespace RENNELIX.Alarms
{
    /// <summary>
    /// Subscription service an alarm error belongs to.
    /// </summary>
    public enum E_CL_SUBSCRIPTION_SERVICE
    {
    }
}
