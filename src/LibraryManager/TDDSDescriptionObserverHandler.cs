using System;

namespace RENNELIX.LibraryManager
{
	/// <summary>
	/// Receives the address of an updated description item (TDDSDescriptionObserver.UpdateEvent).
	/// </summary>
	public delegate void TDDSDescriptionObserverHandler(TDDSAddress address);
}
