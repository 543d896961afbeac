namespace RENNELIX.CommLayerH1
{
    /// <summary>
    /// Type of an H1 interface.
    /// </summary>
    public enum EnumH1InterfaceType
    {
        UnknownDevice
    }
}
