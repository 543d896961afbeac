namespace RENNELIX.CommLayer
{
    /// <summary>
    /// Rule an HSE property set violates.
    /// </summary>
    public enum EnumHSENetworkAccessPropertiesValidationResult
    {
        IPAddress1Null,
        IPAddress1Multicast,
        IPAddress1Broadcast,
        IPAddressFormatException,
        MaxDataSizeTooSmall,
        InactiveCloseTimeOutOfRange
    }
}
