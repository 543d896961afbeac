using System;
using RENNELIX.Alarms;

namespace RENNELIX.Alarms.Interop
{
	/// <summary>
	/// Receives subscription results, alarms and information reports (TCITAlarm.MessageEvent).
	/// </summary>
	public delegate void TAlarmHandler(CNotififier message);
}
