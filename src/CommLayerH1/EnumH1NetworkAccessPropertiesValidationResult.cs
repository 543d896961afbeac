namespace RENNELIX.CommLayerH1
{
    /// <summary>
    /// Rule an H1 network access property set violates.
    /// </summary>
    public enum EnumH1NetworkAccessPropertiesValidationResult
    {
        NodeAddressInvalid,
        PDTagEmpty,
        PDTagInvalidChar,
        PDTagLength,
        SlotTimeOutOfRange,
        MaxResponseDelayOutOfRange,
        FUNOutofRange,
        NUNOutofRange,
        LLPollTimeOutOfRange
    }
}
