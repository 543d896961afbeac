/*
 * Response that TLiveListEventer raises for the unpoll-range update callbacks. It is built with
 * the one-argument constructor on completion and with a TErrorResponse on failure.
 */
using System.Runtime.InteropServices;

namespace RENNELIX.LiveList
{
    public class TUpdateLinkPollRangeResponse : CNotififier
    {
        public TUpdateLinkPollRangeResponse(uint invokeID) : base(invokeID)
        {
            this._error = null;
        }
        public TUpdateLinkPollRangeResponse(uint invokeID, TErrorResponse error) : base(invokeID)
        {
            this._error = error;
        }

        /// <summary>
        /// HasError only tests for null, so a null error passed to the two-argument constructor
        /// also reads as success.
        /// </summary>
        public bool HasError
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _error != null;
            }
        }

        public TErrorResponse Error
        {
            get
            {
                return this._error;
            }
        }

        private TErrorResponse _error;
    }
}
