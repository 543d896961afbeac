using System;
using System.Collections.Generic;

namespace RENNELIX.LiveList
{
	/// <summary>
	/// Receives the live list after a change (TLiveListEventer.LiveListChangedEvent).
	/// </summary>
	public delegate void TLiveListEventHandler(List<CNotififier> notifications);
}
