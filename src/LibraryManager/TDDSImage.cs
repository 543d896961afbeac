using System;

using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{

	/// <summary>
	///<pre>     used to exchange the information between the page and library      
	///<pre>   the TDDSImage data which could be obtained with the                 
	///<pre>   TDDSItem by calling TDDSItem::GetTDDSItemData()                                                          </pre>
	/// </summary>
	public class TDDSImage : TDDSItem
	{
		/// <summary>
		/// Adds no fields; all data comes through the base item built from the block handle and
		/// native pointer.
		/// </summary>
		public unsafe TDDSImage(System.Int32 hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
		{
		}
	}
}
