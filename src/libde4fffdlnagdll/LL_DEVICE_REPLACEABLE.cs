namespace libde4fffdlnagdll
{
    /// <summary>
    /// Native answer whether a device can be replaced.
    /// </summary>
    public enum LL_DEVICE_REPLACEABLE
    {
    }
}
