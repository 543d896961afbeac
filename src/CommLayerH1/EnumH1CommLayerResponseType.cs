namespace RENNELIX.CommLayerH1
{
    /// <summary>
    /// Kind of an H1 comm-layer notification: one per TH1CommLayerEvent subclass.
    /// </summary>
    public enum EnumH1CommLayerResponseType
    {
        AssignDevice,
        ClearDevice,
        OpenConnection,
        CloseConnection,
        ConnectionLost,
        Identify,
        LiveListChanged,
        Error,
        Read,
        Write,
        Download,
        GetOD,
        FMSIdentify,
        FMSStatus,
        FindTag
    }
}
