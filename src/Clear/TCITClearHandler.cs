using System;

namespace RENNELIX.Clear
{
	/// <summary>
	/// Receives clear notifications (TCITClear.MessageEvent).
	/// </summary>
	public delegate void TCITClearHandler(CNotifier notification);
}
