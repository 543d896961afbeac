using System;

using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre>     used to exchange the information between the page and library                
	/// <pre>   the TDDSSource data which could be obtained with the                       
	/// <pre>   TDDSItem by calling TDDSItem::GetTDDSItemData()                    </pre>
	/// </summary>
	public class TDDSSource : TDDSItem
	{

		/// <summary>
		/// Adds no fields; the source data is reached through the base TDDSItem.
		/// </summary>
		public unsafe TDDSSource(System.Int32 hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
		{
		}
	}
}
