/*
 * Clear error notification. The invoke id goes to CNotifier, and ErrorInfo holds the TErrorInfo
 * that TCITClear.HandleOnClearError builds from the native error pointer.
 */
using RENNELIX.Common;

namespace RENNELIX.Clear
{
    public class TOnClearError : CNotifier
    {
        public TOnClearError(uint ulInvokeID, TErrorInfo errorInfo) : base(ulInvokeID)
        {
            this._ErrorInfo = errorInfo;
        }

        public TErrorInfo ErrorInfo
        {
            get
            {
                return this._ErrorInfo;
            }
        }

        private TErrorInfo _ErrorInfo;
    }
}
