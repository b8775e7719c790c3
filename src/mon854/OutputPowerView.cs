using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Forms;
//------------------------------------------------
namespace monitor854
{
	/// <summary>
	/// Editor for the power detector calibration table. Each row pairs an ADC code with an output
	/// power, which is held as an integer in tenths of a dBm.
	/// </summary>
	public class OutputPowerView : TableView
	{
		private OP_ListView oplist;
		private Button butCopy;
		private Button butPaste;
//-----------------------------------------------
		public OutputPowerView(AmplifierMonitor m, AmplifierMonitor master)
			: base(m, master, new OP_ListView(), "Power Detector Calibration")
		{
			InitializeComponent();
			rows = AmplifierMonitor.rows_op;
			inconsistent = "ADC codes and powers must be ascending";
			oplist = (OP_ListView)listView1;
			// Every edit in the list is copied back into micro's tables by listView1_Changed.
			oplist.Changed+=new ChangedEventHandler(listView1_Changed);
//fill table with records
			for (int i = 0; i < rows; i++)
			{
				updaterow(i,false);
			}
		}
//------------------------------------------------
		private void InitializeComponent()
		{
			this.butCopy = new Button();
			this.butPaste = new Button();
			this.SuspendLayout();
			//butCopy
			//
			this.butCopy.Cursor = System.Windows.Forms.Cursors.Hand;
			this.butCopy.Location = new Point(248,120);
			this.butCopy.Name = "butCopy";
			this.butCopy.Size = new Size(90,40);
			this.butCopy.TabIndex = 2;
			this.butCopy.Text = "Copy Table     to Clipboard";
			this.butCopy.Click += new System.EventHandler(this.butCopy_Click);
			//butPaste
			//
			this.butPaste.Cursor = System.Windows.Forms.Cursors.Hand;
			this.butPaste.Location = new Point(248,166);
			this.butPaste.Name = "butPaste";
			this.butPaste.Size = new Size(90,40);
			this.butPaste.TabIndex = 3;
			this.butPaste.Text = "Paste from Clipboard";
			this.butPaste.Click += new System.EventHandler(this.butPaste_Click);
			//OutputPowerView
			//
			this.Controls.Add(this.butCopy);
			this.Controls.Add(this.butPaste);
			this.Name = "OutputPowerView";
			this.ResumeLayout(false);
		}
//------------------------------------------------
		protected override int pending
		{
			get { return micro.table_op; }
			set { micro.table_op = value; }
		}
//------------------------------------------------
		protected override string getcommand(int i)
		{
			return "get t_op " + i.ToString() + " " + micro.ad_str;
		}
//------------------------------------------------
		protected override string setcommand(int i)
		{
			// Power is sent as the stored integer in tenths of a dBm, so 42.5 dBm goes out as 425.
			return "set t_op " + i.ToString()
				+ " " + oplist.getvoltcode(i).ToString()
				+ " " + oplist.getpower(i).ToString() + " " + micro.ad_str;
		}
//------------------------------------------------
		protected override void updaterow(int i, bool clear)
		{
			if (clear)
				oplist.UpdateRow(i,0,0);
			else
				oplist.UpdateRow(i,micro.VoltageCodeTable[i],micro.PowerTable[i]);
		}
//------------------------------------------------
		protected override int Consistent()
		{
			return oplist.Consistent();
		}
//------------------------------------------------
		protected override void listView1_Changed(object sender, System.EventArgs e)
		{
			for (int i = 0; i < rows; i++)
			{
				// The whole table is copied before the base handler runs, so it sees micro in step
				// with the list.
				micro.VoltageCodeTable[i] = oplist.getvoltcode(i);
				micro.PowerTable[i] = oplist.getpower(i);
			}
			base.listView1_Changed(sender, e);
		}
//--------------------------------------------
		void butCopy_Click(object sender, System.EventArgs e)//copy string
		{
			StringBuilder strBuilder = new StringBuilder();
			for (int i = 0; i < rows; i++)
			{
				strBuilder.AppendFormat("{0:D},",oplist.getvoltcode(i));
				// Invariant culture keeps '.' as the decimal mark, which SwallowTable parses back
				// the same way. For example, 425 becomes "42.5".
				strBuilder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,"{0:F1}",oplist.getpower(i)/10.0);
				strBuilder.Append(Environment.NewLine);
			}
			byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(strBuilder.ToString());
			DataObject da = new DataObject();
			// CSV data is handed over as a stream of UTF-8 bytes, one "code,power" line per row.
			da.SetData(DataFormats.CommaSeparatedValue, new MemoryStream(byteArray));
			Clipboard.SetDataObject(da, true);
		}
//---------------------------------------------
		void butPaste_Click(object sender, System.EventArgs e)
		{
			try
			{
				IDataObject idata = Clipboard.GetDataObject();
				if (idata == null)
				{
					MessageBox.Show("Clipboard is empty!");
				}
				else if (idata.GetDataPresent(DataFormats.CommaSeparatedValue))
				{
					StreamReader sr = new StreamReader((Stream)idata.GetData(DataFormats.CommaSeparatedValue));
					DataTable dt = new DataTable();
					// Peek returns -1 at the end of the stream. This test also stops on a
					// character with code 0.
					while (sr.Peek() > 0)
					{
						string[] arr = sr.ReadLine().Split(',');
						// Columns grow to fit the widest line, so lines with differing field
						// counts can still be added.
						while (dt.Columns.Count < arr.Length)
							dt.Columns.Add();
						dt.Rows.Add(arr);
					}
					sr.Close();
					oplist.SwallowTable(dt);
				}
				else
					MessageBox.Show("Clipboard data does not seem to be copied from Excel!");
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				// This runs after an error too. Rows already swallowed before a failing row still
				// reach micro.
				listView1_Changed(this, new System.EventArgs());
			}
		}
	}
}
