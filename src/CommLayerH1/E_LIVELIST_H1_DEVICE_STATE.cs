namespace RENNELIX.CommLayerH1
{
    /// <summary>
    /// State of an H1 device in the live list, as the native stack reports it.
    /// </summary>
    public enum E_LIVELIST_H1_DEVICE_STATE
    {
    }
}
