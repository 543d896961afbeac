using System;

namespace RENNELIX.LiveList
{
	/// <summary>
	/// Receives bus parameter results (TCITBusPara.MessageEvent).
	/// </summary>
	public delegate void TBusParaHandler(CNotififier notification);
}
