/*
 * Notification that carries an invoke id and an HSE repeat time. The constructor sets both once,
 * and after that they are only read.
 */
namespace RENNELIX.Assignment
{
    public class TAssignHSEDevice : CNotififier
    {
        public TAssignHSEDevice(uint ulInvokeId, uint ulHseRepeatTime)
        {
            this._ulHseRepeatTime = ulHseRepeatTime;
            this._invokeId = ulInvokeId;
        }

        public uint HseRepeatTime
        {
            get
            {
                return this._ulHseRepeatTime;
            }
        }

        protected uint _ulHseRepeatTime;
    }
}
