using System;
using RENNELIX.LiveList;

namespace libde4fffdlnagdll
{
	/// <summary>
	/// Receives reset-device results (TCITResetDevice.MessageEvent).
	/// </summary>
	public delegate void TResetDeviceHandler(CNotififier notification);
}
