/*
 * Notification raised by TCITClear.HandleOnClearH1Device, carrying only the invoke id.
 */
namespace RENNELIX.Clear
{
    public class TOnClearH1Device : CNotifier
    {
        public TOnClearH1Device(uint ulInvokeID) : base(ulInvokeID)
        {
        }
    }
}
