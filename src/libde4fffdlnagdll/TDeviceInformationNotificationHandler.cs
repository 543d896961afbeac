using System;
using RENNELIX.LiveList;

namespace libde4fffdlnagdll
{
	/// <summary>
	/// Receives device information results (TCITDeviceInformationNotifier).
	/// </summary>
	public delegate void TDeviceInformationNotificationHandler(TLiveListEvent notification);
}
