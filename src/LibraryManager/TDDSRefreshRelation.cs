using System;

using RENNELIX.Common;
using RENNELIX.LibraryManager.IBLInterface;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// <pre>     used for REFRESH WRITE_AFTER_READ                                    
	/// <pre>
	/// <pre>    contains the informations about the items connection                   
	/// <pre>   which should be updated during the time      while the refresh is process</pre>
	/// </summary>
	public class TDDSRefreshRelation : TDDSItem
	{
		/*--------------------------------------------------------------
		| METHODS                                                     |
		--------------------------------------------------------------*/
		/// <summary>
		/// Constructor
		/// </summary>
		public unsafe TDDSRefreshRelation(System.Int32 hBlock, IBLDDSItem* iblddsItem) : base(hBlock, iblddsItem)
		{
		}
	}
}
