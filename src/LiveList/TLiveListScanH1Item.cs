/*
 * Live-list item that adds only the H1Device item type.
 */
namespace RENNELIX.LiveList
{
    public class TLiveListScanH1Item : TLiveListScanItem
    {
        public TLiveListScanH1Item()
        {
            this._itemType = LiveListItemType.H1Device;
        }
    }
}
