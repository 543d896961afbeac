/*
 * Holds the values of an H1 device presence report: an invoke id, IP address, link id, PD tag, H1
 * node, device and DD revisions and a status word. The constructor fixes all of them, and getters
 * named like the parameters expose them. The invoke id is kept in the inherited _invokeId.
 * TH1DevicePresent2 extends this class with a manufacturer id and a device type.
 */
namespace RENNELIX.Assignment
{
    public class TH1DevicePresent : CNotififier
    {
        /// <summary>
        /// Strings are stored as given, and ulStatus is kept as a raw number that this class does
        /// not interpret.
        /// </summary>
        public TH1DevicePresent(uint ulInvokeId, string pszIPAddress, ushort unLinkId, string pszH1PdTag, byte uchH1Node, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus)
        {
            this._invokeId = ulInvokeId;
            this._pszIPAddress = pszIPAddress;
            this._unLinkId = unLinkId;
            this._pszH1PdTag = pszH1PdTag;
            this._uchH1Node = uchH1Node;
            this._uchDeviceRevision = uchDeviceRevision;
            this._uchDDRevision = uchDDRevision;
            this._ulStatus = ulStatus;
        }

        public uint ulInvokeId
        {
            get
            {
                return this._invokeId;
            }
        }
        /// <summary>
        /// Each property repeats its parameter's prefixed name; for example, pszIPAddress returns
        /// the constructor's pszIPAddress.
        /// </summary>
        public string pszIPAddress
        {
            get
            {
                return this._pszIPAddress;
            }
        }
        public ushort unLinkId
        {
            get
            {
                return this._unLinkId;
            }
        }
        public string pszH1PdTag
        {
            get
            {
                return this._pszH1PdTag;
            }
        }
        public byte uchH1Node
        {
            get
            {
                return this._uchH1Node;
            }
        }
        public byte uchDeviceRevision
        {
            get
            {
                return this._uchDeviceRevision;
            }
        }
        public byte uchDDRevision
        {
            get
            {
                return this._uchDDRevision;
            }
        }
        public uint ulStatus
        {
            get
            {
                return this._ulStatus;
            }
        }

        protected string _pszIPAddress;
        protected ushort _unLinkId;
        protected string _pszH1PdTag;
        protected byte _uchH1Node;
        protected byte _uchDeviceRevision;
        protected byte _uchDDRevision;
        protected uint _ulStatus;
    }
}
