/*
 * Notification built by TAssignment's comm layer handler from a clear-device message. It carries
 * that message's handle and invoke id unchanged.
 */
namespace RENNELIX.Assignment
{
    public class TClearDevice : CNotififier
    {
        public TClearDevice(uint handle, uint invokeId)
        {
            this._handle = handle;
            this._invokeId = invokeId;
        }

        public uint handle
        {
            get
            {
                return this._handle;
            }
        }
        public uint invokeId
        {
            get
            {
                return this._invokeId;
            }
        }


        protected uint _handle;
    }
}
