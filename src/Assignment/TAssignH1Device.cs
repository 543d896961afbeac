/*
 * Notification that carries only an invoke id, kept in the inherited _invokeId.
 */
namespace RENNELIX.Assignment
{
    public class TAssignH1Device : CNotififier
    {
        public TAssignH1Device(uint ulInvokeId)
        {
            this._invokeId = ulInvokeId;
        }
    }
}
