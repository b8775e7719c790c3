using System;
//------------------------------------------------
namespace monitor854
{
	// gain control table: row I is the attenuation of I dB and its control code
	public class GC_ListView : CodeListView
	{
		private const int rows = AmplifierMonitor.rows_gc;
		public event ChangedGCEventHandler Changed;
//------------------------------------------------
		public GC_ListView() : base(rows, 0,
			new string[] {"Attenuation, dB", "Control Code"},
			new int[] {95, 110},
			new string[] {"control"})
		{
		}
//------------------------------------------------
		protected override void OnChanged(EventArgs e)
		{
			if(Changed!=null) Changed(this,e);
		}
//------------------------------------------------
		public void UpdateRow(int row, int code)
		{
			// Column 1 is the "Control Code" column and column 0 is "Attenuation, dB", so a row
			// index is both the attenuation in dB and the table position.
			setcode(row, 1, code);
		}
//------------------------------------------------
		public int getcode(int row)
		{
			return codeat(row, 1);
		}
	}
}
