/*
 * Notification that carries only an invoke id, kept in the inherited _invokeId.
 */
namespace RENNELIX.Assignment
{
    public class TAssignPort : CNotififier
    {
        public TAssignPort(uint ulInvokeId)
        {
            this._invokeId = ulInvokeId;
        }
    }
}
