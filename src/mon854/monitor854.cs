/*
 * Declares three delegate types, each with the standard (object sender, EventArgs e) event-handler
 * signature and no return value.
 */
using System;
using System.Windows.Forms;

namespace monitor854
{
	#region Declaration	

	#region ChangedEvents

	public delegate void ChangedEventHandler (object sender, EventArgs e);
	/// <summary>
	/// Same signature as ChangedEventHandler but a separate type, so an instance of one cannot be
	/// assigned directly to the other.
	/// </summary>
	public delegate void ChangedEventHandlerTC (object sender, EventArgs e);

	public delegate void ChangedGCEventHandler (object sender, EventArgs e); 
	
	#endregion ChangedEvents
	
	#endregion declaration
}
