using System;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// Receives parameter cache changes (TPCObserver.Event).
	/// </summary>
	public delegate void TPCObserverHandler(CBlockCacheData data);
}
