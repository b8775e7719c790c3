using System;
using System.Collections;

namespace monitor854
{
	/// <summary>
	/// Reply kinds the communications thread dispatches on, filled by MonitorForm.commThreadStart.
	/// </summary>
	public class NotificationState
	{
		public static Hashtable subscribers = null;
	}
}
