/*
 * Notification raised by TCITClear.HandleOnClearPort, carrying only the invoke id.
 */
namespace RENNELIX.Clear
{
    public class TOnClearPort : CNotifier
    {
        public TOnClearPort(uint ulInvokeID) : base(ulInvokeID)
        {
        }
    }
}
