// Stands in for the native fieldbus stack: the interface of the live-list entries it hands to the
// live list observer (no interface name for them appears in the library; named here).

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLiveListEntry of the stand-in stack: one entry of a live-list change (an
    /// H1 device, an HSE device or a link), as the live list observer receives it.
    /// </summary>
    public unsafe struct IBLLiveListEntry
    {
        internal nint _object;

        /// <summary>
        /// The kind of entry (a LiveListItemType value).
        /// </summary>
        public uint GetItemType(uint* pulItemType)
        {
            return StandInObject.Of<LiveListEntry>(_object).GetItemType(pulItemType);
        }

        public uint GetUniqueIds(uint* pulOldUniqueId, uint* pulNewUniqueId)
        {
            return StandInObject.Of<LiveListEntry>(_object).GetUniqueIds(pulOldUniqueId, pulNewUniqueId);
        }

        /// <summary>
        /// The entry's address (a CLAddressSpec) without a new reference, or null when it has none.
        /// </summary>
        public uint GetAddress(IBLBase** ppAddress)
        {
            return StandInObject.Of<LiveListEntry>(_object).GetAddress(ppAddress);
        }

        /// <summary>
        /// What an HSE device entry tells of the device; the flags are 1 for true.
        /// </summary>
        public uint GetHseDeviceInfo(byte* pbHseFieldDevice, byte* pbLinkingDevice, byte* pbSecondary, ushort* punDeviceIndex, uint* pulHseRepeatTime)
        {
            return StandInObject.Of<LiveListEntry>(_object).GetHseDeviceInfo(pbHseFieldDevice, pbLinkingDevice, pbSecondary, punDeviceIndex, pulHseRepeatTime);
        }

        public uint GetLinkNumber(uint* pulLinkNumber)
        {
            return StandInObject.Of<LiveListEntry>(_object).GetLinkNumber(pulLinkNumber);
        }
    }
}
