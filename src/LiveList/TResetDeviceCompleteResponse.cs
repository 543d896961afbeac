/*
 * Reply for a finished device reset, raised through TCITResetDevice.MessageEvent. It holds the
 * invoke ID, passed to the base, and the error value from the native callback, both fixed at
 * construction.
 */
using System;

namespace RENNELIX.LiveList
{
    public class TResetDeviceCompleteResponse : CNotififier
    {
        #region Private member variables

        UInt16 _unErrors;
        #endregion

        public TResetDeviceCompleteResponse(uint ulInvokeId, UInt16 unErrors)
            : base(ulInvokeId)
        {
            _unErrors = unErrors;
        }

        public UInt16 unErrors
        {
            get
            {
                UInt16 ret = _unErrors;
                return ret;
            }
        }

    }
}
