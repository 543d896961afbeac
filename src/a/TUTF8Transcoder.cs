namespace a
{
    /// <summary>
    /// Native UTF-8 transcoder; Module1.DecodeUtf8 turns a native byte string into a managed string. Opaque.
    /// </summary>
    internal struct TUTF8Transcoder
    {
    }
}
