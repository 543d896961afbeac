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
                var nominated = this._linkNumber;
                var result = nominated;
                return result;
            }
        }

        private uint _linkNumber;
    }
}
