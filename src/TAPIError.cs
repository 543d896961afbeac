namespace RENNELIX
{
    /// <summary>
    /// Errors the API reports; native status codes cast to it (0 success, 3 null pointer).
    /// </summary>
    public enum TAPIError
    {
        Success = 0,
        InvalidPointer = 3,
        InvalidArgument,
        WrongState,
        ItemNotFound,
        InvalidInvokeId,
        UTF8EncodingError
    }
}
