namespace RENNELIX.Assignment
{
    /// <summary>
    /// Live-list service an assignment error belongs to.
    /// </summary>
    public enum TService
    {
    }
}
