using System;

namespace RENNELIX.Download
{
	/// <summary>
	/// Receives download notifications (TCITDownload.MessageEvent).
	/// </summary>
	public delegate void TDownloadHandler(CNotififier notification);
}
