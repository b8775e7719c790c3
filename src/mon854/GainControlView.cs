/*
 * Gain control calibration window built on TableView, tied to the t_gc commands, the table_gc
 * pending counter and the GainTable array of the shown AmplifierMonitor. Rows are filled from
 * GainTable on opening and after each finished transfer, and edits in the list are copied back
 * into GainTable before the base marks the table changed.
 */
using System;
using System.Windows.Forms;
//------------------------------------------------
namespace monitor854
{
	public class GainControlView : TableView
	{
		private GC_ListView gclist;
//-----------------------------------------------
		public GainControlView(AmplifierMonitor m, AmplifierMonitor master)
			: base(m, master, new GC_ListView(), "Gain Control Calibration")
		{
			// rows must be set before the fill loop and before any base method runs, since every
			// loop there uses it.
			rows = AmplifierMonitor.rows_gc;
			gclist = (GC_ListView)listView1;
			gclist.Changed+=new ChangedGCEventHandler(listView1_Changed);
//fill table with records
			for (int i = 0; i < rows; i++)
			{
				updaterow(i,false);
			}
		}
//------------------------------------------------
		protected override int pending
		{
			get { return micro.table_gc; }
			set { micro.table_gc = value; }
		}
//------------------------------------------------
		protected override string getcommand(int i)
		{
			return "get t_gc " + i.ToString() + " " + micro.ad_str;
		}
//------------------------------------------------
		protected override string setcommand(int i)
		{
			return "set t_gc " + i.ToString() + " " + gclist.getcode(i).ToString() + " " + micro.ad_str;
		}
//------------------------------------------------
		protected override void updaterow(int i, bool clear)
		{
			gclist.UpdateRow(i, clear ? 0 : micro.GainTable[i]);
		}
//------------------------------------------------
		protected override void listView1_Changed(object sender, System.EventArgs e)
		{
			for (int i = 0; i < rows; i++)
			{
				micro.GainTable[i] = gclist.getcode(i);
			}
			base.listView1_Changed(sender, e);
		}
	}
}
