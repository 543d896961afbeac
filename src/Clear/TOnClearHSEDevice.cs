/*
 * Notification raised by TCITClear.HandleOnClearHSEDevice, carrying only the invoke id.
 */
namespace RENNELIX.Clear
{
    public class TOnClearHSEDevice : CNotifier
    {
        public TOnClearHSEDevice(uint ulInvokeID) : base(ulInvokeID)
        {
        }
    }
}
