using System;
using RENNELIX.LiveList;

namespace libde4fffdlnagdll
{
	/// <summary>
	/// Receives device replacement results (TCITDeviceReplacementNotifier).
	/// </summary>
	public delegate void TDeviceReplacementNotificationHandler(TLiveListEvent notification);
}
