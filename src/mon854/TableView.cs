/*
 * Abstract base for a calibration table window; each subclass supplies the row count, the per-row
 * get and set commands, a pending counter and how a row is shown. Read and Write queue one command
 * per row on the master monitor's queue, adding one to pending for each, and start a timer that
 * polls until pending reaches zero, then refreshes every row from the monitor's data. A disconnect
 * or error flag on the monitor stops polling and blanks the rows. Close asks before discarding
 * unwritten edits and drops whatever is still queued.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
//------------------------------------------------
namespace monitor854
{
	/// <summary>
	/// What OutputPowerView and GainControlView share: reading a calibration table
	/// from the amplifier, writing it back and closing, the way TCview does it.
	/// </summary>
	public abstract class TableView : Form
	{
		protected int rows;
		protected ListView listView1;
		/// <summary>
		/// Holds "get" or "set" for the transfer under way; it picks the status text and decides
		/// whether finishing clears tablewaschanged.
		/// </summary>
		private string tableoper;
		/// <summary>
		/// Set by any edit, cleared only by a completed write, and checked before closing.
		/// </summary>
		private bool tablewaschanged;
		protected AmplifierMonitor micro = null;
		/// <summary>
		/// Every command is queued here, also for the slave unit, whose address goes in the command
		/// text.
		/// </summary>
		private AmplifierMonitor micromaster = null;
		private Button button1;
		private Button button2;
		private Button button3;
		private System.Windows.Forms.Timer timer1;
		private ProgressBar progressBar1;
		private StatusBar statusbar;
		private StatusBarPanel statusBarStatus;
		private StatusBarPanel statusBarPanel1;
		private System.ComponentModel.IContainer components;
//------------------------------------------------ the table's own parts
		protected abstract int pending { get; set; }	//replies still awaited
		protected abstract string getcommand(int i);
		protected abstract string setcommand(int i);
		protected abstract void updaterow(int i, bool clear);
		/// <summary>
		/// Returns -1 when the table may be written, otherwise the zero-based row to fix after
		/// setting inconsistent; this default accepts every table.
		/// </summary>
		protected virtual int Consistent() { return -1; }
		protected string inconsistent;	//what Consistent() found wrong
//-----------------------------------------------
		protected TableView(AmplifierMonitor m, AmplifierMonitor master, ListView list, string title)
		{
			InitializeComponent();
			micro = m;
			micromaster = master;
			tablewaschanged = false;
			listView1 = list;
			listView1.Location = new Point(10,10);
			listView1.Size = new Size(225,410);
			listView1.Cursor = Cursors.Hand;
			Controls.Add(listView1);
			if (micro.ad_str == "@fd")
				Text = " " + title + " (Master Unit)";
			else
				Text = " " + title + " (Slave Unit)";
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
			this.button2 = new Button();
			this.button3 = new Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.progressBar1 = new ProgressBar();
			this.statusbar = new StatusBar();
			this.statusBarStatus = new StatusBarPanel();
			this.statusBarPanel1 = new StatusBarPanel();
			((System.ComponentModel.ISupportInitialize)(this.statusBarStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			this.SuspendLayout();
			//button1
			//
			this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1.Location = new Point(248,10);
			this.button1.Name = "button1";
			this.button1.Size = new Size(90,40);
			this.button1.TabIndex = 0;
			this.button1.Text = "Read Table from Amplifier";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//button2
			//
			this.button2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button2.Location = new Point(248,56);
			this.button2.Name = "button2";
			this.button2.Size = new Size(90,40);
			this.button2.TabIndex = 1;
			this.button2.Text = " Write Table       to Amplifier";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			//button3
			//
			this.button3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button3.Location = new Point(248,380);
			this.button3.Name = "button3";
			this.button3.Size = new Size(90,40);
			this.button3.TabIndex = 4;
			this.button3.Text = "Close";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			//timer1
			//
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//progressBar1
			//
			this.progressBar1.Location = new Point(128,437);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new Size(216,10);
			this.progressBar1.TabIndex = 5;
			//statusbar
			//
			this.statusbar.Dock = System.Windows.Forms.DockStyle.None;
			this.statusbar.Location = new Point(0,430);
			this.statusbar.Name = "statusbar";
			this.statusbar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarStatus,
																						  this.statusBarPanel1});
			this.statusbar.ShowPanels = true;
			this.statusbar.Size = new Size(350,22);
			this.statusbar.SizingGrip = false;
			this.statusbar.TabIndex = 6;
			//statusBarStatus
			//
			this.statusBarStatus.Width = 120;
			//statusBarPanel1
			//
			this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel1.Width = 230;
			//TableView
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(350, 452);
			this.ControlBox = false;
			this.Controls.Add(this.button3);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.statusbar);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "TableView";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.TableView_Load);
			((System.ComponentModel.ISupportInitialize)(this.statusBarStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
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
			// Clears an old error flag so the first timer tick does not end this read at once.
			micro.errors = false;
			for (int i = 0; i < rows; i++)
			{
				micromaster.commands.Enqueue(getcommand(i));
				pending++;
			}
			timer1.Start();
		}
//--------------------------------------------
		void timer1_Tick(Object sender, System.EventArgs e)
		{
			// An error counts as a disconnect: polling stops, rows are blanked and the
			// Disconnected message appears.
			if (micro.connected && !micro.errors)
			{
				if (pending == 0)//sucess
				{
					listView1.Enabled = true;
					for (int i = 0; i < rows; i++)
					{
						updaterow(i,false);
					}
					progressBar1.Value = 100;
					timer1.Stop();
					if (tableoper == "get")
						statusBarStatus.Text = "Read 100%";
					else
					{
						statusBarStatus.Text = "Written 100%";
						tablewaschanged = false;
					}
					button1.Enabled = true;
					button2.Enabled = true;
				}
				else//not done
				{
					// For example rows 20 and pending 5 give 75 percent; Math.Max keeps a pending
					// above rows from putting a negative value into the bar.
					int perc = (rows-pending)*100/rows;
					progressBar1.Value = Math.Max(0,perc);
					if (tableoper == "get")
						statusBarStatus.Text = "Reading " + perc.ToString() + "%";
					else
						statusBarStatus.Text = "Writing " + perc.ToString() + "%";
				}
			}//if connected
			else//disconnected
			{
				timer1.Stop();
				for (int i = 0; i < rows; i++)
				{
					updaterow(i,true);
				}
				MessageBox.Show("Disconnected","Communication Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}//else disconnected
		}
//--------------------------------------------
		void button2_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Are you sure?\r\n\r\nClick Yes to start write","Think twice",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
			{
				int ret = Consistent();
				if (ret < 0)
				{
					button1.Enabled = false;
					button2.Enabled = false;
					progressBar1.Value = 0;
					listView1.Enabled = false;
					micro.errors = false;
					statusBarStatus.Text = "Writing ";
					tableoper = "set";
					for (int i = 0; i < rows; i++)
					{
						micromaster.commands.Enqueue(setcommand(i));
						pending++;
					}
					timer1.Start();
				}
				else
				{
					// The returned index is zero-based, so 4 is shown as row 5.
					ret++;
					MessageBox.Show(inconsistent + "\r\n Edit row " + ret,"Data Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}
//-------------------------------------------
		void TableView_Load(object sender, System.EventArgs e)
		{
			if (!micro.connected)
				button1.Enabled = false;
		}
//--------------------------------------------
		protected virtual void listView1_Changed(object sender, System.EventArgs e)
		{
			tablewaschanged = true;
			button2.Enabled = true;
		}
//--------------------------------------------
		void button3_Click(object sender, System.EventArgs e)
		{
			if (!tablewaschanged || MessageBox.Show("Table has been changed\r\n\r\nExit still?",
				"Think twice",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
			{
				Close();
				// Clearing the queue and zeroing pending abandons a transfer still in progress, so
				// a later Read starts counting from zero.
				micromaster.commands.Clear();
				micro.errors = false;
				pending = 0;
			}
		}
	}
}
