using System;

namespace RENNELIX.Common
{
	/// <summary>
	/// Receives the messages the native stack reports (TCITMessager.MessageEvent).
	/// </summary>
	public delegate void TMessageHandler(TCITMessage message);
}
