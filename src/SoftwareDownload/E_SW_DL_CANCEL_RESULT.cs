namespace RENNELIX.SoftwareDownload
{
    /// <summary>
    /// Result of cancelling a software download.
    /// </summary>
    public enum E_SW_DL_CANCEL_RESULT
    {
    }
}
