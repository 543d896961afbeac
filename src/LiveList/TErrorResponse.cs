/*
 * Holds the class, code, additional code and description of one error as plain values, fixed at
 * construction. TCITResetDevice fills it from a native TErrorInfo, and
 * TResetDeviceErrorResponse.ErrorInfo turns the four values back into a TErrorInfo, so no native
 * pointer is kept.
 */
using libde4fffdlnagdll;
using RENNELIX.Common;

namespace RENNELIX.LiveList
{
    public class TErrorResponse
    {
        protected byte _errorClass;
        protected byte _errorCode;
        protected byte _additionalCode;
        /// <summary>
        /// Kept as passed; a null description stays null.
        /// </summary>
        protected string _additionalDescription;

        public TErrorResponse(byte errorClass, byte errorCode, byte additionalCode, string additionalDescription)
        {
            _errorClass = errorClass;
            _errorCode = errorCode;
            _additionalCode = additionalCode;
            _additionalDescription = additionalDescription;
        }

        public byte ErrorClass
        {
            get
            {
                byte ret = _errorClass;
                return ret;
            }
        }

        public byte ErrorCode
        {
            get
            {
                byte ret = _errorCode;
                return ret;
            }
        }

        public byte AdditionalCode
        {
            get
            {
                byte ret = _additionalCode;
                return ret;
            }
        }

        public string AdditionalDescription
        {
            get
            {
                string ret = _additionalDescription;
                return ret;
            }
        }

    }
}
