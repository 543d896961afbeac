namespace RENNELIX.CommLayerH1
{
    /// <summary>
    /// How an H1 interface is connected.
    /// </summary>
    public enum EnumH1InterfaceConnectionType
    {
    }
}
