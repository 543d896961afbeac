using System;

namespace RENNELIX.CommLayerH1
{
	/// <summary>
	/// Receives H1 comm-layer notifications (TH1CommLayerNotifier.H1CommLayerNotificationEvent).
	/// </summary>
	public delegate void TH1CommLayerNotificationHandler(TH1CommLayerEvent h1CommLayerEvent);
}
