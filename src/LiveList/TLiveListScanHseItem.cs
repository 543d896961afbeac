/*
 * Holds what TLiveListEventer.ToScanItem reads for an HSE device entry: three flags, a device
 * index and an HSE repeat time. These come in addition to the base item's ids and address.
 */
using System.Runtime.InteropServices;

namespace RENNELIX.LiveList
{
    /// <summary>
    /// Live-list entry for a device on HSE. The flags, index and repeat time have no setters; the
    /// constructor sets them.
    /// </summary>
    public class TLiveListScanHseItem : TLiveListScanItem
    {
        /// <summary>
        /// MarshalAs(U1) marks the bools as one-byte values for interop callers. ToScanItem passes
        /// bools it has already converted from bytes with != 0.
        /// </summary>
        public TLiveListScanHseItem([MarshalAs(UnmanagedType.U1)] bool isHseFieldDevice, [MarshalAs(UnmanagedType.U1)] bool isLinkingDevice, [MarshalAs(UnmanagedType.U1)] bool isSecondary, ushort deviceIndex, uint hseRepeatTime)
        {
            this._itemType = LiveListItemType.HseDevice;
            this._isHseFieldDevice = isHseFieldDevice;
            this._isLinkingDevice = isLinkingDevice;
            this._isSecondary = isSecondary;
            this._deviceIndex = deviceIndex;
            this._hseRepeatTime = hseRepeatTime;
        }

        /// <summary>
        /// The getters carry the same one-byte marshalling on their return values.
        /// </summary>
        public bool IsHseFieldDevice
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._isHseFieldDevice;
            }
        }
        public bool IsLinkingDevice
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._isLinkingDevice;
            }
        }
        public bool IsSecondary
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._isSecondary;
            }
        }

        public ushort DeviceIndex
        {
            get
            {
                return this._deviceIndex;
            }
        }
        /// <summary>
        /// HseRepeatTime is returned exactly as it was read from the entry, with no conversion.
        /// </summary>
        public uint HseRepeatTime
        {
            get
            {
                return this._hseRepeatTime;
            }
        }

        private bool _isHseFieldDevice;
        private bool _isLinkingDevice;
        private bool _isSecondary;
        private ushort _deviceIndex;
        private uint _hseRepeatTime;
    }
}
