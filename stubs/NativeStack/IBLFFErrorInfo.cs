// Stands in for the native fieldbus stack: interface IBLFFErrorInfo.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLFFErrorInfo of the stand-in stack: an FF error (class, code, additional
    /// code and description).
    /// </summary>
    public unsafe struct IBLFFErrorInfo
    {
        internal nint _object;

        public uint GetErrorClass(byte* pErrorClass)
        {
            return StandInObject.Of<FFErrorInfo>(_object).GetErrorClass(pErrorClass);
        }

        public uint GetErrorCode(byte* pErrorCode)
        {
            return StandInObject.Of<FFErrorInfo>(_object).GetErrorCode(pErrorCode);
        }

        public uint GetAdditionalCode(byte* pAdditionalCode)
        {
            return StandInObject.Of<FFErrorInfo>(_object).GetAdditionalCode(pAdditionalCode);
        }

        public uint GetAdditionalDescription(sbyte* pszOut, uint* pSize)
        {
            return StandInObject.Of<FFErrorInfo>(_object).GetAdditionalDescription(pszOut, pSize);
        }
    }
}
