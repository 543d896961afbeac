using System;

namespace RENNELIX.Assignment
{
	/// <summary>
	/// Receives assignment notifications (TCITAssignment.MessageEvent).
	/// </summary>
	public delegate void TCITAssignmentHandler(CNotififier notification);
}
