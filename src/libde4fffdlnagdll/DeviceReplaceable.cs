namespace libde4fffdlnagdll
{
    /// <summary>
    /// Whether a device can be replaced.
    /// </summary>
    public enum DeviceReplaceable
    {
    }
}
