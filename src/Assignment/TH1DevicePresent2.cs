/*
 * Adds a manufacturer id and a device type to the H1 presence values and passes everything else to
 * the base constructor.
 */
namespace RENNELIX.Assignment
{
    public class TH1DevicePresent2 : TH1DevicePresent
    {
        /// <summary>
        /// The two extra values sit between uchH1Node and uchDeviceRevision in this parameter list,
        /// unlike in the base, so positional arguments shift by two from that point.
        /// </summary>
        public TH1DevicePresent2(uint ulInvokeId, string pszIPAddress, ushort unLinkId, string pszH1PdTag, byte uchH1Node, uint ulManufacturerId, ushort unDeviceType, byte uchDeviceRevision, byte uchDDRevision, uint ulStatus) : base(ulInvokeId, pszIPAddress, unLinkId, pszH1PdTag, uchH1Node, uchDeviceRevision, uchDDRevision, ulStatus)
        {
            this._ulManufacturerId = ulManufacturerId;
            this._unDeviceType = unDeviceType;
        }

        public uint ulManufacturerId
        {
            get
            {
                return this._ulManufacturerId;
            }
        }
        public ushort unDeviceType
        {
            get
            {
                return this._unDeviceType;
            }
        }

        protected uint _ulManufacturerId;
        protected ushort _unDeviceType;
    }
}
