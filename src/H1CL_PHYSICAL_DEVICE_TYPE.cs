namespace RENNELIX
{
    /// <summary>
    /// Native type of the physical H1 interface device.
    /// </summary>
    public enum H1CL_PHYSICAL_DEVICE_TYPE
    {
    }
}
