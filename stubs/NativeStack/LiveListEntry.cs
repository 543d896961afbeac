// Stands in for the native fieldbus stack: one entry of a live-list change (behind IBLLiveListEntry).
// It holds the values it was created with; it scans no bus.

using RENNELIX.LiveList;

namespace RENNELIX
{
    /// <summary>
    /// A live-list entry: its kind, unique ids and address, plus the HSE device information or the
    /// link number for those kinds. The address is borrowed: whoever made it keeps it alive while
    /// the entry is read.
    /// </summary>
    internal unsafe class LiveListEntry : StandInObject
    {
        private readonly LiveListItemType _itemType;
        private readonly uint _oldUniqueId;
        private readonly uint _newUniqueId;
        private readonly IBLBase* _address;
        private bool _isHseFieldDevice;
        private bool _isLinkingDevice;
        private bool _isSecondary;
        private ushort _deviceIndex;
        private uint _hseRepeatTime;
        private uint _linkNumber;

        internal LiveListEntry(LiveListItemType itemType, uint oldUniqueId, uint newUniqueId, IBLBase* address)
        {
            _itemType = itemType;
            _oldUniqueId = oldUniqueId;
            _newUniqueId = newUniqueId;
            _address = address;
        }

        /// <summary>
        /// Sets what an HSE device entry tells of the device.
        /// </summary>
        internal LiveListEntry Hse(bool isHseFieldDevice, bool isLinkingDevice, bool isSecondary, ushort deviceIndex, uint hseRepeatTime)
        {
            _isHseFieldDevice = isHseFieldDevice;
            _isLinkingDevice = isLinkingDevice;
            _isSecondary = isSecondary;
            _deviceIndex = deviceIndex;
            _hseRepeatTime = hseRepeatTime;
            return this;
        }

        /// <summary>
        /// Sets the link number of a link entry.
        /// </summary>
        internal LiveListEntry Link(uint linkNumber)
        {
            _linkNumber = linkNumber;
            return this;
        }

        internal uint GetItemType(uint* pulItemType)
        {
            return Copy((uint)_itemType, pulItemType);
        }

        internal uint GetUniqueIds(uint* pulOldUniqueId, uint* pulNewUniqueId)
        {
            if (pulOldUniqueId == null || pulNewUniqueId == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *pulOldUniqueId = _oldUniqueId;
            *pulNewUniqueId = _newUniqueId;
            return (uint)TAPIError.Success;
        }

        internal uint GetAddress(IBLBase** ppAddress)
        {
            if (ppAddress == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppAddress = _address;
            return (uint)TAPIError.Success;
        }

        internal uint GetHseDeviceInfo(byte* pbHseFieldDevice, byte* pbLinkingDevice, byte* pbSecondary, ushort* punDeviceIndex, uint* pulHseRepeatTime)
        {
            if (pbHseFieldDevice == null || pbLinkingDevice == null || pbSecondary == null || punDeviceIndex == null || pulHseRepeatTime == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *pbHseFieldDevice = _isHseFieldDevice ? (byte)1 : (byte)0;
            *pbLinkingDevice = _isLinkingDevice ? (byte)1 : (byte)0;
            *pbSecondary = _isSecondary ? (byte)1 : (byte)0;
            *punDeviceIndex = _deviceIndex;
            *pulHseRepeatTime = _hseRepeatTime;
            return (uint)TAPIError.Success;
        }

        internal uint GetLinkNumber(uint* pulLinkNumber)
        {
            return Copy(_linkNumber, pulLinkNumber);
        }
    }
}
