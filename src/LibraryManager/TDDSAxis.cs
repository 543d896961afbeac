/*
 * Wraps a native DD axis item; all behavior comes from TDDSItem.
 */
namespace RENNELIX.LibraryManager
{
	public class TDDSAxis : TDDSItem
	{
		public unsafe TDDSAxis(int hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
		{
		}
	}
}
