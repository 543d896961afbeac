using System;

using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre>     used to exchange the information between the page and library                
	/// <pre>   the TDDSMenu data which could be obtained with the                         
	/// <pre>   TDDSItem by calling TDDSItem::GetTDDSItemData()                    </pre>
	/// </summary>
	public class TDDSMenu : TDDSItem
	{
		/*--------------------------------------------------------------
		| METHODS                                                     |
		--------------------------------------------------------------*/
		/// <summary>
		/// Constructor
		/// </summary>
		public unsafe TDDSMenu(System.Int32 hBlock, IBLDDSItem* iblddsItem) : base(hBlock,  iblddsItem)
		{
		}
	}
}
