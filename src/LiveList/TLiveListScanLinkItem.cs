namespace RENNELIX.LiveList
{
    /// <summary>
    /// Live-list entry for a link; the constructor sets LinkNumber.
    /// </summary>
    public class TLiveListScanLinkItem : TLiveListScanItem
    {
        public TLiveListScanLinkItem(uint linkNumber)
        {
            this._itemType = LiveListItemType.Link;
            this._linkNumber = linkNumber;
        }

        public uint LinkNumber
        {
            get
            {
                return this._linkNumber;
            }
        }

        private uint _linkNumber;
    }
}
