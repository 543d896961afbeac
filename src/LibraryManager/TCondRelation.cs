/*
 * Pairs an item address with the address of its condition. Both are fixed at construction and
 * returned by the two accessor methods.
 */
namespace RENNELIX.LibraryManager
{
	public class TCondRelation
	{
		public TCondRelation(TDDSAddress itemAddress, TDDSAddress condAddress)
		{
			this._itemAddress = itemAddress;
			this._condAddress = condAddress;
		}

		public TDDSAddress CondAddress()
		{
			return this._condAddress;
		}

		public TDDSAddress ItemAddress()
		{
			return this._itemAddress;
		}

		private TDDSAddress _itemAddress;

		private TDDSAddress _condAddress;
	}
}
