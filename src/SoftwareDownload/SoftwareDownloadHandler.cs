using System;

namespace RENNELIX.SoftwareDownload
{
	/// <summary>
	/// Delegate which is used for informing the user about errors while doing the software download.
	/// </summary>
	public delegate void TSoftwareDownloadHandler(CNotifier notification);
}
