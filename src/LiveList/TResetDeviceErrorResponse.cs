/*
 * Reply for a failed device reset, raised through TCITResetDevice.MessageEvent; it holds the four
 * error values copied from the native error info.
 */
using libde4fffdlnagdll;
using RENNELIX.Common;

namespace RENNELIX.LiveList
{
    public class TResetDeviceErrorResponse : CNotififier
    {
        #region Private member variables

        TErrorResponse _ErrorResponse;
        #endregion

        public TResetDeviceErrorResponse(uint ulInvokeId, TErrorResponse ErrorResponse)
            : base(ulInvokeId)
        {
            _ErrorResponse = ErrorResponse;
        }

        public TErrorResponse ErrorResponse
        {
            get
            {
                TErrorResponse ret = _ErrorResponse;
                return ret;
            }
        }
        
        /// <summary>
        /// Builds a new TErrorInfo from the stored values on every read, so two reads return
        /// different objects made from the same four values.
        /// </summary>
        public TErrorInfo ErrorInfo
        {
            get
            {
                TErrorInfo ret = null;
                ret = new TErrorInfo(_ErrorResponse.ErrorClass,
                                     _ErrorResponse.ErrorCode,
                                     _ErrorResponse.AdditionalCode,
                                     _ErrorResponse.AdditionalDescription);

                return ret;
            }
        }
    }
}
