/*
 * A DDS item type that adds nothing to TDDSItem. Its constructor passes the block handle and
 * native item straight through, so all behavior and disposal come from TDDSItem.
 */
using RENNELIX.LibraryManager.Interop.Standard;

namespace RENNELIX.LibraryManager
{
    public class TDDSChart : TDDSItem
    {
        #region Constructor & Destructor

        public unsafe TDDSChart(int hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
        {
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
