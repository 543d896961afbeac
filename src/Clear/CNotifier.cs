/*
 * Base of the Clear notifications. It holds the invoke id that TCITClear's handlers receive from
 * native code and exposes it as InvokeID.
 */
namespace RENNELIX.Clear
{
    public class CNotifier
    {
        public CNotifier(uint ulInvokeID)
        {
            this._ulInvokeID = ulInvokeID;
        }

        public uint InvokeID
        {
            get
            {
                return this._ulInvokeID;
            }
        }

        protected uint _ulInvokeID;
    }
}
