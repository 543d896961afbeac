using System;

namespace RENNELIX.LibraryManager.Interop.Standard
{
	/// <summary>
	/// Receives file-instance load and save requests (TDDSFileInstanceObserver.Event).
	/// </summary>
	public delegate void TDDSFileInstanceObserverHandler(CPersistenceData data);
}
