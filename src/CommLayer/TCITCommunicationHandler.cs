using System;

namespace RENNELIX.CommLayer
{
	/// <summary>
	/// Receives HSE comm-layer notifications (TCITCommunication.MessageEvent).
	/// </summary>
	public delegate void TCITCommunicationHandler(CNotififier response);
}
