/*
 * Shows and edits a table of `rows` pairs of temperature code and compensation value for one
 * amplifier unit, and reads or writes that table by queuing text commands on the master unit's
 * command queue, with the unit's address string appended to each command. A read or write enqueues
 * one command per row and adds one to `micro.table_tc` for each. `timer1` then polls until that
 * counter is back to zero, or stops at a disconnect or error. `timer2` refreshes the live
 * temperature and DAC readings every 500 ms. Edits, pastes and inserted rows are copied back into
 * `micro`'s tables, and the graph is redrawn. Loading the form sends "set tc off", and closing it
 * sends "set tc on".
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
//------------------------------------------------
namespace monitor854
{
	public partial class TCview : Form
	{
		/// <summary>
		/// Table length used by every loop, as the row spinner's maximum and as the divisor of the
		/// progress percentage, so it must stay at least 1.
		/// </summary>
		private const int rows = AmplifierMonitor.rows_tc;//>=1
		private TC_ListView listView1;
		/// <summary>
		/// Holds "get" or "set" so `timer1_Tick` can word the status text and decide whether a
		/// finished operation clears the changed flag.
		/// </summary>
		private string tableoper;
		/// <summary>
		/// Set by any list edit or paste and cleared only when a write finishes; while set, Close
		/// asks for confirmation.
		/// </summary>
		private bool tablewaschanged;
		/// <summary>
		/// `micro` supplies the tables, status and address; `micromaster` owns the queue that
		/// carries every command, including those for `micro`.
		/// </summary>
		private AmplifierMonitor micro = null;
		private AmplifierMonitor micromaster = null;
		private Button button1;
		private System.Windows.Forms.Timer timer1;
		private ProgressBar progressBar1;
		private Panel panel1;
		private Button button2;
		private StatusBar statusbar;
		private StatusBarPanel statusBarStatus;
		private PictureBox graf;
		private Label label1;
		private Panel panel2;
		private Button button3;
		private Button butCopy;
		private Button butPaste;
		private System.Windows.Forms.Timer timer2;
		private Button butPD;
		private NumericUpDown numericUpDownRow;
		private NumericUpDown numericUpDownP;
		private Label label5;
		private Label labTC;
		private Label labTemp;
		private Label label8;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private Button button1p10;
		private Button button1m10;
		private StatusBarPanel statusBarPanel1;
		private System.ComponentModel.IContainer components;
//-----------------------------------------------
		public TCview(AmplifierMonitor m, AmplifierMonitor master)
		{
			InitializeComponent();
			// Created in code at the same location and size as the hidden `panel1`.
			listView1 = new TC_ListView();
			listView1.Location = new Point(10,10);
			listView1.Size = new Size(205,245);
			listView1.Cursor = Cursors.Hand;
			listView1.Changed+=new ChangedEventHandlerTC(listView1_Changed);
			Controls.Add(listView1);
			micro = m;
			micromaster = master;
			tablewaschanged = false;
//fill table with records
			for (int i = 0; i < rows; i++)
			{
				// Shows `micro`'s cached tables, so earlier edits or reads appear before any new
				// read.
				listView1.UpdateRow(i,micro.TempCodeTable[i],micro.TempCompTable[i]);
			}
			if (micro.ad_str == "@fd")
				Text = " Temperature Compensation Calibration (Master Unit)";
			else
				Text = " Temperature Compensation Calibration (Slave Unit)";
		}
//------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
//------------------------------------------------
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.button1 = new Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.progressBar1 = new ProgressBar();
			this.panel1 = new Panel();
			this.button2 = new Button();
			this.statusbar = new StatusBar();
			this.statusBarStatus = new StatusBarPanel();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.graf = new PictureBox();
			this.label1 = new Label();
			this.panel2 = new Panel();
			this.button3 = new Button();
			this.butCopy = new Button();
			this.butPaste = new Button();
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.numericUpDownRow = new NumericUpDown();
			this.numericUpDownP = new System.Windows.Forms.NumericUpDown();
			this.butPD = new Button();
			this.label5 = new Label();
			this.label8 = new Label();
			this.labTemp = new System.Windows.Forms.Label();
			this.labTC = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.button1p10 = new System.Windows.Forms.Button();
			this.button1m10 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.statusBarStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownP)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			//button1
			//
			this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1.Location = new Point(440,432);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(90,40);
			this.button1.TabIndex = 0;
			this.button1.Text = "Read Table from Amplifier";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//timer1
			//
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//progressBar1
			//
			this.progressBar1.Location = new Point(128,487);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new Size(609,10);
			this.progressBar1.TabIndex = 1;
			//panel1
			//
			this.panel1.Location = new Point(10,10);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(205,245);
			this.panel1.TabIndex = 2;
			this.panel1.Visible = false;
			//button2
			//
			this.button2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button2.Location = new Point(536,432);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(90,40);
			this.button2.TabIndex = 0;
			this.button2.Text = " Write Table       to Amplifier";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			//statusbar
			// 
			this.statusbar.Dock = System.Windows.Forms.DockStyle.None;
			this.statusbar.Location = new System.Drawing.Point(0, 480);
			this.statusbar.Name = "statusbar";
			this.statusbar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarStatus,
																						  this.statusBarPanel1});
			this.statusbar.ShowPanels = true;
			this.statusbar.Size = new System.Drawing.Size(744, 22);
			this.statusbar.SizingGrip = false;
			this.statusbar.TabIndex = 3;
			//statusBarStatus
			//
			this.statusBarStatus.Width = 120;
			//graf
			//
			this.graf.BackColor = System.Drawing.Color.LightYellow;
			this.graf.Location = new System.Drawing.Point(232,19);
			this.graf.Name = "graf";
			this.graf.Size = new System.Drawing.Size(500,350);
			this.graf.TabIndex = 4;
			this.graf.TabStop = false;
			this.graf.Paint += new System.Windows.Forms.PaintEventHandler(this.graf_Paint);
			//label1
			//
			this.label1.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(120,368);
			this.label1.Name = "label1";
			this.label1.Size = new Size(272,23);
			this.label1.TabIndex = 5;
			this.label1.Text = "Compensation vs Temperature";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//panel2
			//
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.label1);
			this.panel2.Location = new System.Drawing.Point(224,10);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(516,406);
			this.panel2.TabIndex = 6;
			//button3
			//
			this.button3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button3.Location = new Point(646,432);
			this.button3.Name = "button3";
			this.button3.Size = new Size(90,40);
			this.button3.TabIndex = 7;
			this.button3.Text = "Close";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			//butCopy
			//
			this.butCopy.Cursor = System.Windows.Forms.Cursors.Hand;
			this.butCopy.Location = new Point(232,432);
			this.butCopy.Name = "butCopy";
			this.butCopy.Size = new Size(90,40);
			this.butCopy.TabIndex = 8;
			this.butCopy.Text = "Copy Table     to Clipboard";
			this.butCopy.Click += new System.EventHandler(this.butCopy_Click);
			//butPaste
			//
			this.butPaste.Cursor = System.Windows.Forms.Cursors.Hand;
			this.butPaste.Location = new Point(328,432);
			this.butPaste.Name = "butPaste";
			this.butPaste.Size = new Size(90,40);
			this.butPaste.TabIndex = 8;
			this.butPaste.Text = "Paste from Clipboard";
			this.butPaste.Click += new System.EventHandler(this.butPaste_Click);
			//timer2
			//
			this.timer2.Enabled = true;
			this.timer2.Interval = 500;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			//numericUpDownRow
			//
			this.numericUpDownRow.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));
			this.numericUpDownRow.Location = new Point(152,80);
			this.numericUpDownRow.Maximum = new Decimal(new int[] {
																	  rows,
																	  0,
																	  0,
																	  0});
			this.numericUpDownRow.Minimum = new Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.numericUpDownRow.Name = "numericUpDownRow";
			this.numericUpDownRow.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownRow.Size = new Size(48,26);
			this.numericUpDownRow.TabIndex = 10;
			this.numericUpDownRow.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numericUpDownRow.Value = new Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			//numericUpDownP
			//
			this.numericUpDownP.Enabled = false;
			this.numericUpDownP.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(204)));
			this.numericUpDownP.Location = new Point(40,27);
			this.numericUpDownP.Maximum = new decimal(new int[] {
																	1023,
																	0,
																	0,
																	0});
			this.numericUpDownP.Name = "numericUpDownP";
			this.numericUpDownP.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.numericUpDownP.Size = new Size(72,26);
			this.numericUpDownP.TabIndex = 11;
			this.numericUpDownP.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.numericUpDownP.ValueChanged += new System.EventHandler(this.numericUpDownP_ValueChanged);
			//butPD
			//
			this.butPD.Cursor = System.Windows.Forms.Cursors.Hand;
			this.butPD.Location = new Point(8,80);
			this.butPD.Name = "butPD";
			this.butPD.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.butPD.Size = new Size(136,26);
			this.butPD.TabIndex = 12;
			this.butPD.Text = "Insert Data in the Row #";
			this.butPD.Click += new System.EventHandler(this.butPD_Click);
			//label5
			//
			this.label5.Location = new System.Drawing.Point(24, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 13;
			this.label5.Text = "Temperature";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//label8
			//
			this.label8.Location = new System.Drawing.Point(120, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 16);
			this.label8.TabIndex = 13;
			this.label8.Text = "Compensation";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//labTC
			//
			this.labTC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labTC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.labTC.Location = new System.Drawing.Point(112, 40);
			this.labTC.Name = "labTC";
			this.labTC.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.labTC.Size = new System.Drawing.Size(88, 24);
			this.labTC.TabIndex = 1;
			this.labTC.Text = "N/A";
			this.labTC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//labTemp
			//
			this.labTemp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.labTemp.Location = new System.Drawing.Point(8, 40);
			this.labTemp.Name = "labTemp";
			this.labTemp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.labTemp.Size = new System.Drawing.Size(96, 24);
			this.labTemp.TabIndex = 1;
			this.labTemp.Text = "N/A";
			this.labTemp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//groupBox1
			//
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.labTC);
			this.groupBox1.Controls.Add(this.labTemp);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.butPD);
			this.groupBox1.Controls.Add(this.numericUpDownRow);
			this.groupBox1.Location = new System.Drawing.Point(8, 264);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.groupBox1.Size = new System.Drawing.Size(208, 128);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Current Compensation Status";
			//groupBox2
			//
			this.groupBox2.Controls.Add(this.numericUpDownP);
			this.groupBox2.Controls.Add(this.button1p10);
			this.groupBox2.Controls.Add(this.button1m10);
			this.groupBox2.Location = new System.Drawing.Point(8, 400);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.groupBox2.Size = new System.Drawing.Size(208, 72);
			this.groupBox2.TabIndex = 15;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Change Compensation";
			//button1p10
			//
			this.button1p10.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1p10.Location = new System.Drawing.Point(120,16);
			this.button1p10.Name = "button1p10";
			this.button1p10.Size = new System.Drawing.Size(32,24);
			this.button1p10.TabIndex = 8;
			this.button1p10.Text = "+10";
			this.button1p10.Click += new System.EventHandler(this.button1p10_Click);
			//button1m10
			//
			this.button1m10.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1m10.Location = new System.Drawing.Point(120,40);
			this.button1m10.Name = "button1m10";
			this.button1m10.Size = new System.Drawing.Size(32,24);
			this.button1m10.TabIndex = 8;
			this.button1m10.Text = "-10";
			this.button1m10.Click += new System.EventHandler(this.button1m10_Click);
			//statusBarPanel1
			// 
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Width = 624;
			//TCview
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(747, 503);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.butCopy);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.graf);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.statusbar);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.butPaste);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "TCview";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Temperature Compensation Calibration";
			this.Load += new System.EventHandler(this.TCview_Load);
			this.Activated += new System.EventHandler(this.TCview_Activated);
			((System.ComponentModel.ISupportInitialize)(this.statusBarStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownP)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
//--------------------------------------------
		void button1_Click(object sender, System.EventArgs e)
		{
			button1.Enabled = false;
			button2.Enabled = false;
			progressBar1.Value = 0;
			statusBarStatus.Text = "Reading ";
			tableoper = "get";
			listView1.Enabled = false;
			// Clears a stale error so `timer1` does not stop on its first tick.
			micro.errors = false;
			for (int i = 0; i < rows; i++)//16 rows
			{
				// Each request adds one to `table_tc`; with 16 rows the counter goes from 0 to 16,
				// and `timer1` treats its return to 0 as completion.
				micromaster.commands.Enqueue("get t_tc " + i.ToString() + " " + micro.ad_str);
				micro.table_tc++;
			}
			timer1.Start();
		}
//--------------------------------------------
		void timer1_Tick(Object sender, System.EventArgs e)
		{
			// A disconnect or error flag stops polling and zeroes every displayed row.
			if (micro.connected && !micro.errors)
			{
				if (micro.table_tc == 0)//sucess
				{
					listView1.Enabled = true;
					for (int i = 0; i < rows; i++)
					{
						listView1.UpdateRow(i,micro.TempCodeTable[i],micro.TempCompTable[i]);
					}
					progressBar1.Value = 100;
					timer1.Stop();
					string str;
					if (tableoper == "get")
					{
						str = "Read 100%";
						button2.Enabled = true;
					}
					else
					{
						str = "Written 100%";
						tablewaschanged = false;
					}
					statusBarStatus.Text = str;
					button1.Enabled = true;
					button2.Enabled = true;
					graf.Invalidate();
				}//if
				else//not done
				{
					try
					{
						// With rows 16 and 4 requests outstanding, (16-4)*100/16 gives 75. The
						// catch absorbs the exception that `ProgressBar.Value` throws when the
						// result falls outside 0..100.
						int perc = (rows-micro.table_tc)*100/rows;
						progressBar1.Value = perc;
						string str;
						if (tableoper == "get")
							str = "Reading ";
						else
							str = "Writing ";
						statusBarStatus.Text =  str + perc.ToString() + "%";
					}
					catch{}
				}
			}//if connected
			else//disconnected
			{
				timer1.Stop();
				for (int i = 0; i < rows; i++)
				{
					listView1.UpdateRow(i,0,0);
				}
				MessageBox.Show("Disconnected","Communication Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}//else disconnected
		}
//--------------------------------------------
		void button2_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Are you sure?\r\n\r\nClick Yes to start write","Think twice",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
			{
				// A negative result lets the write go ahead; any other value is taken as a
				// zero-based row index and reported one-based.
				int ret  = listView1.Consistent();
				if (ret < 0)
				{
					button1.Enabled = false;
					button2.Enabled = false;
					progressBar1.Value = 0;
					listView1.Enabled = false;
					micro.errors = false;
					statusBarStatus.Text = "Writing ";
					tableoper = "set";
					for (int i = 0; i < rows; i++)//16 times
					{
						// Sends the fields in this order: row, then compensation, then temperature
						// code, then the address.
						micromaster.commands.Enqueue("set t_tc " + i.ToString()
							+ " " + listView1.getattncode(i).ToString()
							+ " " + listView1.gettempcode(i).ToString() + " " + micro.ad_str);
						micro.table_tc++;
					}
					timer1.Start();
				}
				else
				{
					ret++;
					string msg = "Temperatue code values must be ascending\r\n Edit row " + ret;
					MessageBox.Show(msg,"Data Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}
//-------------------------------------------
		void TCview_Load(object sender, System.EventArgs e)
		{
			// Drops pending commands so compensation is switched off before anything else, then
			// requests fresh status.
			micromaster.commands.Clear();
			micromaster.commands.Enqueue("set tc off " + micro.ad_str);
			micromaster.commands.Enqueue("get s1 " + micro.ad_str);
			if (!micro.connected)
				button1.Enabled = false;
//заполнение объявленных переменнных в форме
			numericUpDownP.Value = micro.Dac1Code;
		}
//-------------------------------------------
		void listView1_Changed(object sender, System.EventArgs e)
		{
			// Copies the whole list into `micro`'s tables so the graph, and any later reopening of
			// the form, use the edited values.
			tablewaschanged = true;
			button2.Enabled = true;
			for (int i = 0; i < rows; i++)
			{
				micro.TempCodeTable[i] = listView1.gettempcode(i);
				micro.TempCompTable[i] = listView1.getattncode(i);
			}
			graf.Invalidate();
		}
//--------------------------------------------
		void button3_Click(object sender, System.EventArgs e)
		{
			if (tablewaschanged)
			{
				if (MessageBox.Show("Table has been changed\r\n\r\nExit still?",
					"Think twice",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
				{
					// Clearing the queue discards unsent table commands, and resetting `table_tc`
					// keeps a later read or write from starting with a leftover count.
					Close();
					micromaster.commands.Clear();
					micro.errors = false;	//to protect the set-table operation against new set-table operation
					micro.table_tc = 0;
					micromaster.commands.Enqueue("set tc on " + micro.ad_str);
					micromaster.commands.Enqueue("get s1 " + micro.ad_str);
				}
			}
			else
			{
				Close();
				micromaster.commands.Clear();
				micro.table_tc = 0;
				micromaster.commands.Enqueue("set tc on " + micro.ad_str);
				micromaster.commands.Enqueue("get s1 " + micro.ad_str);
			}
		}
//--------------------------------------------
		void butCopy_Click(object sender, System.EventArgs e)//copy string
		{
			StringBuilder strBuilder = new StringBuilder();
			for (int i = 0; i < rows; i++)
			{
				// Produces one line per row, for example "512,300", matching the two columns the
				// paste handler expects.
				strBuilder.AppendFormat("{0:D},",listView1.gettempcode(i));
				strBuilder.AppendFormat("{0:D}",listView1.getattncode(i));
				strBuilder.Append(Environment.NewLine);
			}
			string tmp = strBuilder.ToString();	    
			// Stored under the CSV clipboard format as a stream of UTF-8 bytes, which is the same
			// format the paste handler checks for.
			byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(tmp);//UTF8 case sensitive
			MemoryStream ms = new MemoryStream(byteArray);
			DataObject da = new DataObject();
			da.SetData(DataFormats.CommaSeparatedValue, ms);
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
				else
				{
					if (idata.GetDataPresent(DataFormats.CommaSeparatedValue))
					{
						StreamReader sr = new StreamReader((Stream)idata.GetData(DataFormats.CommaSeparatedValue));
						string fline;
						char[] splitter = {','};
						DataTable dt = new DataTable();
						// The column count is fixed by the first line. Each line's comma-separated
						// fields fill one row of the `DataTable` as strings.
						while (sr.Peek() > 0)
						{
							int i;
							fline = sr.ReadLine();
							Array arr = fline.Split(splitter);
							if (dt.Columns.Count == 0)
							{
								for (i = 0; i <= arr.GetUpperBound(0); i++)
									dt.Columns.Add();
							}
							DataRow dr = dt.NewRow();
							for (i = 0; i <= arr.GetUpperBound(0); i++)
								dr[i] = arr.GetValue(i);
							dt.Rows.Add(dr);
							dr = null;
						}
						sr.Close();
						listView1.SwallowTable(dt);
					}
					else
						MessageBox.Show("Clipboard data does not seem to be copied from Excel!");
				}
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				// Runs even after a failure or a non-CSV clipboard, so `micro`'s tables are
				// re-synced from the list and the graph is redrawn.
				listView1_Changed(this, new System.EventArgs());  
			}
		}
//-------------------- Timer for s2 request
		void timer2_Tick(Object sender, System.EventArgs e)
		{
			labTemp.Text = string.Format("{0:D}",micro.Temperature2_code) + string.Format(" ({0:D}",micro.Temperature2) + "°C)";
			// Bit 0x80 of `SysStatus1` locks the DAC spinner.
			if ((micro.SysStatus1 & 0x80) == 0x80)//Slave amplifier or no OCXO
				numericUpDownP.Enabled = false;
			else if (micro.s2data_valid)//Master
				numericUpDownP.Enabled = true;
//update data
			if (micro.s2data_valid)
			{
				labTC.Text = string.Format("{0:D}",micro.Dac1Code) + string.Format(" ({0:F2}",micro.Dac1Volts) + "V)";
				// The spinner and the insert button are unlocked again only once fresh s2 data has
				// arrived after a DAC change.
				numericUpDownP.Enabled = (micro.SysStatus1 & 0x80) != 0x80;
				butPD.Enabled = true;
			}
			else
				labTC.Text = "N/A";
		}
//--------------------------------
		void butPD_Click(object sender, System.EventArgs e)
		{
			// The spinner is one-based (1..rows), while the tables are zero-based.
			int rownum = (int)numericUpDownRow.Value;

			int i = rownum-1;
			int temp_code = micro.Temperature2_code;
			int ac = (int)numericUpDownP.Value;
			micro.TempCodeTable[i] = temp_code;
			micro.TempCompTable[i]  = ac;
			listView1.UpdateRow(i,micro.TempCodeTable[i],ac);
//trigger up grafik redraw
			graf.Invalidate();
//focus next record
			try
			{
				// Stepping past `Maximum` throws, so after the last row the selection wraps to row
				// 1; with 16 rows, 16 is followed by 1.
				numericUpDownRow.Value++;
			}
			catch
			{
				numericUpDownRow.Value = numericUpDownRow.Minimum;
			}
		}
//-------------------------------------------
		void numericUpDownP_ValueChanged(object sender, System.EventArgs e)
		{
			// Every change queues the new DAC code plus an s2 request. It marks the data invalid
			// and locks the controls until `timer2` sees valid data again, so changes cannot pile
			// up.
			int i1 = (int)numericUpDownP.Value;
				micromaster.commands.Enqueue("set dac 1 "+
					String.Format("{0:D}",i1) + " " + micro.ad_str );
				micromaster.commands.Enqueue("get s2 " + micro.ad_str);
			micro.s2data_valid = false;
			numericUpDownP.Enabled = false;
			butPD.Enabled = false;
			labTC.Text = "N/A";
		}
//----------------------------
		void button1p10_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Going past the limit throws and the value is clamped: 1020+10 becomes 1023, and
				// likewise the minus button stops at `Minimum`.
				numericUpDownP.Value += 10;
			}
			catch
			{
				numericUpDownP.Value = numericUpDownP.Maximum;
			}
		}

		void button1m10_Click(object sender, System.EventArgs e)
		{
			try
			{
				numericUpDownP.Value -= 10;
			}
			catch
			{
				numericUpDownP.Value = numericUpDownP.Minimum;
			}
		}
//--------------------------------------
		void TCview_Activated(object sender, System.EventArgs e)
		{
			// Repaints the whole form, including the graph, each time the form is activated.
			Refresh();
		}
	}
}
