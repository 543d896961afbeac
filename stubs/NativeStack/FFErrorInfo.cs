// Stands in for the native fieldbus stack: an FF error it reports (behind IBLFFErrorInfo). It holds
// the values it was created with.

namespace RENNELIX
{
    /// <summary>
    /// An FF error as the stand-in stack reports it. The description is handed out with the
    /// library's two-call copy (Module1.CopyString).
    /// </summary>
    internal unsafe class FFErrorInfo : StandInObject
    {
        private readonly byte _errorClass;
        private readonly byte _errorCode;
        private readonly byte _additionalCode;
        private sbyte* _additionalDescription;

        internal FFErrorInfo(byte errorClass, byte errorCode, byte additionalCode, string additionalDescription)
        {
            _errorClass = errorClass;
            _errorCode = errorCode;
            _additionalCode = additionalCode;
            _additionalDescription = Module1.NewString(additionalDescription ?? string.Empty);
        }

        internal uint GetErrorClass(byte* pErrorClass)
        {
            return Copy(_errorClass, pErrorClass);
        }

        internal uint GetErrorCode(byte* pErrorCode)
        {
            return Copy(_errorCode, pErrorCode);
        }

        internal uint GetAdditionalCode(byte* pAdditionalCode)
        {
            return Copy(_additionalCode, pAdditionalCode);
        }

        internal uint GetAdditionalDescription(sbyte* pszOut, uint* pSize)
        {
            return Module1.CopyString(_additionalDescription, pszOut, pSize);
        }

        protected override void Destroy()
        {
            Module1.delete(_additionalDescription);
            _additionalDescription = null;
        }
    }
}
