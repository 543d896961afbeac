namespace RENNELIX.LiveList
{
    /// <summary>
    /// Live-list entry for a link; LinkNumber stays 0 unless set from within the class.
    /// </summary>
    public class TLiveListScanLinkItem : TLiveListScanItem
    {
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
