/*
 * Shows the live state of two amplifier units, a master and a slave, and sends them commands over
 * a serial line. The constructor builds the window, reads the saved port, creates one
 * AmplifierMonitor per unit and starts a background thread. On each pass that thread sends either
 * the next queued command or the next poll request, then hands the reply to the window thread
 * through Invoke. Replies are dispatched by their first word to handlers that parse them into the
 * unit's AmplifierMonitor and repaint that unit's labels. Buttons enqueue commands on the master
 * monitor's queue, which carries commands for both units, told apart by the address in the text.
 * Menu items pick the port, open modal calibration or about dialogs, or quit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace monitor854
{
	/// <summary>
	/// Main window showing the state of the master and slave units.
	/// </summary>
	public class MonitorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private OutputPowerView OPform;
		private TCview TCform;
		private GainControlView GCform;
		/// <summary>
		/// Set by the temperature-compensation menu handlers while their dialog is open; the
		/// communication thread reads it on every pass to lengthen the poll cycle from 6 to 8
		/// steps, so s3 is polled too.
		/// </summary>
		private bool tc_calmode = false;
		/// <summary>
		/// Serial line used by the communication thread, which opens and closes it around each
		/// transaction, and by the port menu handlers, which change its saved port name.
		/// </summary>
		public LineTerm comport;
		private About AbForm;
		private SetAttn SetAttnForm;
		private System.Windows.Forms.StatusBar statusbar;
		private System.Windows.Forms.StatusBarPanel statusPanelPort;
		private System.Windows.Forms.StatusBarPanel statusPanelComm;
		private System.Windows.Forms.StatusBarPanel statusPanelLed;
		private System.Windows.Forms.PictureBox sqredled;
		public AmplifierMonitor micro, micros;
		/// <summary>
		/// Number of steps in the poll cycle, rewritten on every pass of the communication loop.
		/// </summary>
		private int poll_cycles;
		private string selectedport;
		/// <summary>
		/// Address of the unit the current transaction concerns. It is set when the command is
		/// chosen and again from the reply, then read by the reply and error handlers to pick
		/// master or slave.
		/// </summary>
		private string wasaddr;
		/// <summary>
		/// True while the last transaction to the master (comm_noresponse) or the slave
		/// (comm_noresponses) failed with "No Response"; the status bar reports the double failure
		/// only when both are set.
		/// </summary>
		private bool comm_noresponse = false, comm_noresponses = false;
		private DoubleBufferedLabel labStatus;
		private System.Windows.Forms.Button butMute;
		private DoubleBufferedGroupBox groupBox1;
		private DoubleBufferedLabel label1;
		private DoubleBufferedLabel label4;
		private DoubleBufferedLabel label6;
		private DoubleBufferedLabel label7;
		private DoubleBufferedLabel labOutputPower;
		private DoubleBufferedLabel labTemp2;
		private DoubleBufferedLabel labVolt1;
		private DoubleBufferedLabel labVolt2;
		private DoubleBufferedLabel label10;
		private DoubleBufferedLabel label12;
		private DoubleBufferedLabel label14;
		private DoubleBufferedLabel labMutein;
		private DoubleBufferedLabel labTemperature;
		private DoubleBufferedLabel labReadyA;
		private System.Windows.Forms.StatusBarPanel statusPanelVer;
		private DoubleBufferedLabel labVolt3;
		private DoubleBufferedLabel label21;
		private DoubleBufferedLabel labStatuss;
		private System.Windows.Forms.Button butMuteSlave;
		private DoubleBufferedGroupBox groupBox2;
		private DoubleBufferedLabel label2;
		private DoubleBufferedLabel label3;
		private DoubleBufferedLabel label5;
		private DoubleBufferedLabel label13;
		private DoubleBufferedLabel label15;
		private DoubleBufferedLabel label18;
		private DoubleBufferedLabel label20;
		private DoubleBufferedLabel label23;
		private DoubleBufferedLabel labTemp2s;
		private DoubleBufferedLabel labOutputPowers;
		private DoubleBufferedLabel labVolt1s;
		private DoubleBufferedLabel labVolt2s;
		private DoubleBufferedLabel labReadyAs;
		private DoubleBufferedLabel labMuteins;
		private DoubleBufferedLabel labTemperatures;
		private DoubleBufferedLabel labVolt3s;
		private DoubleBufferedLabel labEna;
		private DoubleBufferedGroupBox groupBox3;
		private DoubleBufferedGroupBox groupBox4;
		private DoubleBufferedLabel labEnas;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private DoubleBufferedGroupBox groupBox5;
		private DoubleBufferedGroupBox groupBox6;
		private DoubleBufferedLabel labCom;
		private DoubleBufferedLabel labComs;
		private DoubleBufferedLabel label8;
		private DoubleBufferedLabel labMate;
		private DoubleBufferedLabel label9;
		private DoubleBufferedLabel labMates;
		/// <summary>
		/// Thread running commThreadStart; its loop continues only while this field is non-null,
		/// and the closing handler aborts it and sets it to null.
		/// </summary>
		private System.Threading.Thread CommThread = null;
		private DoubleBufferedGroupBox groupBox7;
		private DoubleBufferedGroupBox groupBox8;
		private DoubleBufferedGroupBox groupBox9;
		private DoubleBufferedGroupBox groupBox10;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private DoubleBufferedGroupBox groupBox11;
		private DoubleBufferedGroupBox groupBox12;
		private DoubleBufferedLabel labAttn;
		private System.Windows.Forms.Button butAttn;
		private System.Windows.Forms.Button butAttns;
		private DoubleBufferedLabel labAttns;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private DoubleBufferedLabel label11;
		private DoubleBufferedLabel label16;
		private DoubleBufferedLabel labPLL;
		private DoubleBufferedLabel labPLLs;
		private DoubleBufferedLabel labTC;
		private DoubleBufferedLabel labTCs;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem menuItem16;
		private DoubleBufferedGroupBox groupBox13;
		private DoubleBufferedGroupBox groupBox14;
		private DoubleBufferedLabel labTCmode;
		private DoubleBufferedLabel labTCmodes;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItem18;

		public MonitorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The port must be created and read its saved name before the menu check and the
			// status bar can show that name.
			comport = new LineTerm();
			comport.initregistryport();
			setmenuitem(comport.getportname());
			micro = new AmplifierMonitor("@fd");
			micros = new AmplifierMonitor("@fe");
			statusPanelPort.Text = " "+comport.getportname();
			// Invoke from the thread needs a window handle, and the thread starts before
			// Application.Run shows the form, so the handle is created here.
			CreateHandle();	// the communications thread hands its replies to this window
			// start the communcations thread
			CommThread = new System.Threading.Thread(new System.Threading.ThreadStart(commThreadStart) );
            // As a background thread it does not keep the process alive after the window closes.
            CommThread.IsBackground = true;
			CommThread.Name = "CommThread";
			CommThread.Start();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned by InitializeComponent, so it stays null and the base
			// class disposes the controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MonitorForm));
            this.statusbar = new System.Windows.Forms.StatusBar();
            this.statusPanelPort = new System.Windows.Forms.StatusBarPanel();
            this.statusPanelLed = new System.Windows.Forms.StatusBarPanel();
            this.statusPanelComm = new System.Windows.Forms.StatusBarPanel();
            this.statusPanelVer = new System.Windows.Forms.StatusBarPanel();
            this.sqredled = new System.Windows.Forms.PictureBox();
            this.butMute = new System.Windows.Forms.Button();
            this.labStatus = new DoubleBufferedLabel();
            this.groupBox1 = new DoubleBufferedGroupBox();
            this.groupBox13 = new DoubleBufferedGroupBox();
            this.labTC = new DoubleBufferedLabel();
            this.labTCmode = new DoubleBufferedLabel();
            this.groupBox11 = new DoubleBufferedGroupBox();
            this.butAttn = new System.Windows.Forms.Button();
            this.labAttn = new DoubleBufferedLabel();
            this.groupBox9 = new DoubleBufferedGroupBox();
            this.groupBox8 = new DoubleBufferedGroupBox();
            this.label7 = new DoubleBufferedLabel();
            this.label6 = new DoubleBufferedLabel();
            this.label1 = new DoubleBufferedLabel();
            this.labTemp2 = new DoubleBufferedLabel();
            this.label4 = new DoubleBufferedLabel();
            this.labVolt3 = new DoubleBufferedLabel();
            this.label21 = new DoubleBufferedLabel();
            this.labTemperature = new DoubleBufferedLabel();
            this.label12 = new DoubleBufferedLabel();
            this.label10 = new DoubleBufferedLabel();
            this.label8 = new DoubleBufferedLabel();
            this.labMutein = new DoubleBufferedLabel();
            this.labMate = new DoubleBufferedLabel();
            this.label14 = new DoubleBufferedLabel();
            this.labReadyA = new DoubleBufferedLabel();
            this.labVolt2 = new DoubleBufferedLabel();
            this.labVolt1 = new DoubleBufferedLabel();
            this.labOutputPower = new DoubleBufferedLabel();
            this.label11 = new DoubleBufferedLabel();
            this.labPLL = new DoubleBufferedLabel();
            this.groupBox3 = new DoubleBufferedGroupBox();
            this.labEna = new DoubleBufferedLabel();
            this.groupBox6 = new DoubleBufferedGroupBox();
            this.labCom = new DoubleBufferedLabel();
            this.labStatuss = new DoubleBufferedLabel();
            this.butMuteSlave = new System.Windows.Forms.Button();
            this.groupBox2 = new DoubleBufferedGroupBox();
            this.groupBox12 = new DoubleBufferedGroupBox();
            this.labAttns = new DoubleBufferedLabel();
            this.butAttns = new System.Windows.Forms.Button();
            this.groupBox10 = new DoubleBufferedGroupBox();
            this.groupBox7 = new DoubleBufferedGroupBox();
            this.label9 = new DoubleBufferedLabel();
            this.labVolt2s = new DoubleBufferedLabel();
            this.label13 = new DoubleBufferedLabel();
            this.label15 = new DoubleBufferedLabel();
            this.labReadyAs = new DoubleBufferedLabel();
            this.labVolt1s = new DoubleBufferedLabel();
            this.labOutputPowers = new DoubleBufferedLabel();
            this.label5 = new DoubleBufferedLabel();
            this.label3 = new DoubleBufferedLabel();
            this.labVolt3s = new DoubleBufferedLabel();
            this.label23 = new DoubleBufferedLabel();
            this.labTemp2s = new DoubleBufferedLabel();
            this.labMuteins = new DoubleBufferedLabel();
            this.label18 = new DoubleBufferedLabel();
            this.labTemperatures = new DoubleBufferedLabel();
            this.label2 = new DoubleBufferedLabel();
            this.labMates = new DoubleBufferedLabel();
            this.label20 = new DoubleBufferedLabel();
            this.label16 = new DoubleBufferedLabel();
            this.labPLLs = new DoubleBufferedLabel();
            this.groupBox5 = new DoubleBufferedGroupBox();
            this.labComs = new DoubleBufferedLabel();
            this.groupBox4 = new DoubleBufferedGroupBox();
            this.labEnas = new DoubleBufferedLabel();
            this.groupBox14 = new DoubleBufferedGroupBox();
            this.labTCs = new DoubleBufferedLabel();
            this.labTCmodes = new DoubleBufferedLabel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelComm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelVer)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusbar
            // 
            this.statusbar.Location = new System.Drawing.Point(0, 431);
            this.statusbar.Name = "statusbar";
            this.statusbar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusPanelPort,
            this.statusPanelLed,
            this.statusPanelComm,
            this.statusPanelVer});
            this.statusbar.ShowPanels = true;
            this.statusbar.Size = new System.Drawing.Size(742, 24);
            this.statusbar.SizingGrip = false;
            this.statusbar.TabIndex = 4;
            // 
            // statusPanelPort
            // 
            this.statusPanelPort.Width = 50;
            // 
            // statusPanelLed
            // 
            this.statusPanelLed.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusPanelLed.Width = 24;
            // 
            // statusPanelComm
            // 
            this.statusPanelComm.Width = 450;
            // 
            // statusPanelVer
            // 
            this.statusPanelVer.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.statusPanelVer.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusPanelVer.Width = 218;
            // 
            // sqredled
            // 
            this.sqredled.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.sqredled.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sqredled.Location = new System.Drawing.Point(57, 438);
            this.sqredled.Name = "sqredled";
            this.sqredled.Size = new System.Drawing.Size(12, 12);
            this.sqredled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.sqredled.TabIndex = 6;
            this.sqredled.TabStop = false;
            // 
            // butMute
            // 
            this.butMute.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butMute.Enabled = false;
            this.butMute.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butMute.Location = new System.Drawing.Point(16, 64);
            this.butMute.Name = "butMute";
            this.butMute.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.butMute.Size = new System.Drawing.Size(136, 32);
            this.butMute.TabIndex = 1;
            this.butMute.Text = "ENABLE/DISABLE";
            this.butMute.Click += new System.EventHandler(this.butMute_Click);
            // 
            // labStatus
            // 
            this.labStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labStatus.Location = new System.Drawing.Point(16, 24);
            this.labStatus.Name = "labStatus";
            this.labStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labStatus.Size = new System.Drawing.Size(136, 48);
            this.labStatus.TabIndex = 0;
            this.labStatus.Text = "N/A";
            this.labStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox13);
            this.groupBox1.Controls.Add(this.groupBox11);
            this.groupBox1.Controls.Add(this.groupBox9);
            this.groupBox1.Controls.Add(this.groupBox8);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox1.Size = new System.Drawing.Size(360, 424);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Master Unit";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.labTC);
            this.groupBox13.Controls.Add(this.labTCmode);
            this.groupBox13.Location = new System.Drawing.Point(184, 296);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(168, 48);
            this.groupBox13.TabIndex = 7;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Temperature Compensation";
            // 
            // labTC
            // 
            this.labTC.Location = new System.Drawing.Point(96, 16);
            this.labTC.Name = "labTC";
            this.labTC.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labTC.Size = new System.Drawing.Size(56, 23);
            this.labTC.TabIndex = 1;
            this.labTC.Text = "N/A";
            this.labTC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labTCmode
            // 
            this.labTCmode.Location = new System.Drawing.Point(16, 16);
            this.labTCmode.Name = "labTCmode";
            this.labTCmode.Size = new System.Drawing.Size(56, 23);
            this.labTCmode.TabIndex = 0;
            this.labTCmode.Text = "N/A";
            this.labTCmode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.butAttn);
            this.groupBox11.Controls.Add(this.labAttn);
            this.groupBox11.Location = new System.Drawing.Point(184, 240);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(168, 48);
            this.groupBox11.TabIndex = 6;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Attenuator";
            // 
            // butAttn
            // 
            this.butAttn.Location = new System.Drawing.Point(16, 16);
            this.butAttn.Name = "butAttn";
            this.butAttn.Size = new System.Drawing.Size(40, 24);
            this.butAttn.TabIndex = 2;
            this.butAttn.Text = "Set";
            this.butAttn.Click += new System.EventHandler(this.butAttn_Click);
            // 
            // labAttn
            // 
            this.labAttn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labAttn.Location = new System.Drawing.Point(96, 16);
            this.labAttn.Name = "labAttn";
            this.labAttn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labAttn.Size = new System.Drawing.Size(56, 23);
            this.labAttn.TabIndex = 1;
            this.labAttn.Text = "N/A";
            this.labAttn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.labStatus);
            this.groupBox9.Location = new System.Drawing.Point(184, 24);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(168, 88);
            this.groupBox9.TabIndex = 5;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Status";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label7);
            this.groupBox8.Controls.Add(this.label6);
            this.groupBox8.Controls.Add(this.label1);
            this.groupBox8.Controls.Add(this.labTemp2);
            this.groupBox8.Controls.Add(this.label4);
            this.groupBox8.Controls.Add(this.labVolt3);
            this.groupBox8.Controls.Add(this.label21);
            this.groupBox8.Controls.Add(this.labTemperature);
            this.groupBox8.Controls.Add(this.label12);
            this.groupBox8.Controls.Add(this.label10);
            this.groupBox8.Controls.Add(this.label8);
            this.groupBox8.Controls.Add(this.labMutein);
            this.groupBox8.Controls.Add(this.labMate);
            this.groupBox8.Controls.Add(this.label14);
            this.groupBox8.Controls.Add(this.labReadyA);
            this.groupBox8.Controls.Add(this.labVolt2);
            this.groupBox8.Controls.Add(this.labVolt1);
            this.groupBox8.Controls.Add(this.labOutputPower);
            this.groupBox8.Controls.Add(this.label11);
            this.groupBox8.Controls.Add(this.labPLL);
            this.groupBox8.Location = new System.Drawing.Point(8, 24);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(168, 392);
            this.groupBox8.TabIndex = 4;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Sensors";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 120);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 23);
            this.label7.TabIndex = 0;
            this.label7.Text = "Voltage 2";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 23);
            this.label6.TabIndex = 0;
            this.label6.Text = "Voltage 1";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Output Power";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labTemp2
            // 
            this.labTemp2.Location = new System.Drawing.Point(104, 56);
            this.labTemp2.Name = "labTemp2";
            this.labTemp2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labTemp2.Size = new System.Drawing.Size(56, 23);
            this.labTemp2.TabIndex = 0;
            this.labTemp2.Text = "N/A";
            this.labTemp2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 23);
            this.label4.TabIndex = 0;
            this.label4.Text = "Booster Temperature";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labVolt3
            // 
            this.labVolt3.Location = new System.Drawing.Point(104, 152);
            this.labVolt3.Name = "labVolt3";
            this.labVolt3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labVolt3.Size = new System.Drawing.Size(56, 23);
            this.labVolt3.TabIndex = 0;
            this.labVolt3.Text = "N/A";
            this.labVolt3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 152);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(80, 23);
            this.label21.TabIndex = 0;
            this.label21.Text = "Voltage 3";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labTemperature
            // 
            this.labTemperature.Location = new System.Drawing.Point(104, 216);
            this.labTemperature.Name = "labTemperature";
            this.labTemperature.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labTemperature.Size = new System.Drawing.Size(56, 23);
            this.labTemperature.TabIndex = 1;
            this.labTemperature.Text = "N/A";
            this.labTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 216);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 23);
            this.label12.TabIndex = 0;
            this.label12.Text = "Overheated";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 184);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 23);
            this.label10.TabIndex = 0;
            this.label10.Text = "Mute Input";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 312);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 23);
            this.label8.TabIndex = 0;
            this.label8.Text = "Mate Status";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labMutein
            // 
            this.labMutein.Location = new System.Drawing.Point(104, 184);
            this.labMutein.Name = "labMutein";
            this.labMutein.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labMutein.Size = new System.Drawing.Size(56, 23);
            this.labMutein.TabIndex = 0;
            this.labMutein.Text = "N/A";
            this.labMutein.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labMate
            // 
            this.labMate.Location = new System.Drawing.Point(104, 312);
            this.labMate.Name = "labMate";
            this.labMate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labMate.Size = new System.Drawing.Size(56, 23);
            this.labMate.TabIndex = 1;
            this.labMate.Text = "N/A";
            this.labMate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 280);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(80, 23);
            this.label14.TabIndex = 0;
            this.label14.Text = "Ready Input";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labReadyA
            // 
            this.labReadyA.Location = new System.Drawing.Point(104, 280);
            this.labReadyA.Name = "labReadyA";
            this.labReadyA.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labReadyA.Size = new System.Drawing.Size(56, 23);
            this.labReadyA.TabIndex = 1;
            this.labReadyA.Text = "N/A";
            this.labReadyA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labVolt2
            // 
            this.labVolt2.Location = new System.Drawing.Point(104, 120);
            this.labVolt2.Name = "labVolt2";
            this.labVolt2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labVolt2.Size = new System.Drawing.Size(56, 23);
            this.labVolt2.TabIndex = 0;
            this.labVolt2.Text = "N/A";
            this.labVolt2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labVolt1
            // 
            this.labVolt1.Location = new System.Drawing.Point(104, 88);
            this.labVolt1.Name = "labVolt1";
            this.labVolt1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labVolt1.Size = new System.Drawing.Size(56, 23);
            this.labVolt1.TabIndex = 0;
            this.labVolt1.Text = "N/A";
            this.labVolt1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labOutputPower
            // 
            this.labOutputPower.Location = new System.Drawing.Point(104, 24);
            this.labOutputPower.Name = "labOutputPower";
            this.labOutputPower.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labOutputPower.Size = new System.Drawing.Size(56, 23);
            this.labOutputPower.TabIndex = 0;
            this.labOutputPower.Text = "N/A";
            this.labOutputPower.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 248);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 23);
            this.label11.TabIndex = 0;
            this.label11.Text = "PLL Status";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labPLL
            // 
            this.labPLL.Location = new System.Drawing.Point(104, 248);
            this.labPLL.Name = "labPLL";
            this.labPLL.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labPLL.Size = new System.Drawing.Size(56, 23);
            this.labPLL.TabIndex = 1;
            this.labPLL.Text = "N/A";
            this.labPLL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.butMute);
            this.groupBox3.Controls.Add(this.labEna);
            this.groupBox3.Location = new System.Drawing.Point(184, 120);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(168, 112);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Manual Control";
            // 
            // labEna
            // 
            this.labEna.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labEna.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labEna.Location = new System.Drawing.Point(16, 24);
            this.labEna.Name = "labEna";
            this.labEna.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labEna.Size = new System.Drawing.Size(136, 24);
            this.labEna.TabIndex = 0;
            this.labEna.Text = "N/A";
            this.labEna.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.labCom);
            this.groupBox6.Location = new System.Drawing.Point(184, 352);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(168, 64);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Communication Status";
            // 
            // labCom
            // 
            this.labCom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labCom.Location = new System.Drawing.Point(16, 24);
            this.labCom.Name = "labCom";
            this.labCom.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labCom.Size = new System.Drawing.Size(136, 24);
            this.labCom.TabIndex = 0;
            this.labCom.Text = "N/A";
            this.labCom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labStatuss
            // 
            this.labStatuss.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labStatuss.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labStatuss.Location = new System.Drawing.Point(16, 24);
            this.labStatuss.Name = "labStatuss";
            this.labStatuss.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labStatuss.Size = new System.Drawing.Size(136, 48);
            this.labStatuss.TabIndex = 1;
            this.labStatuss.Text = "N/A";
            this.labStatuss.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // butMuteSlave
            // 
            this.butMuteSlave.Enabled = false;
            this.butMuteSlave.Location = new System.Drawing.Point(16, 64);
            this.butMuteSlave.Name = "butMuteSlave";
            this.butMuteSlave.Size = new System.Drawing.Size(136, 32);
            this.butMuteSlave.TabIndex = 2;
            this.butMuteSlave.Text = "ENABLE/DISABLE";
            this.butMuteSlave.Click += new System.EventHandler(this.butMuteSlave_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox12);
            this.groupBox2.Controls.Add(this.groupBox10);
            this.groupBox2.Controls.Add(this.groupBox7);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox14);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox2.Location = new System.Drawing.Point(376, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox2.Size = new System.Drawing.Size(360, 424);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Slave Unit";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.labAttns);
            this.groupBox12.Controls.Add(this.butAttns);
            this.groupBox12.Location = new System.Drawing.Point(184, 240);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(168, 48);
            this.groupBox12.TabIndex = 7;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Attenuator";
            // 
            // labAttns
            // 
            this.labAttns.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labAttns.Location = new System.Drawing.Point(96, 16);
            this.labAttns.Name = "labAttns";
            this.labAttns.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labAttns.Size = new System.Drawing.Size(56, 23);
            this.labAttns.TabIndex = 4;
            this.labAttns.Text = "N/A";
            this.labAttns.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // butAttns
            // 
            this.butAttns.Location = new System.Drawing.Point(16, 16);
            this.butAttns.Name = "butAttns";
            this.butAttns.Size = new System.Drawing.Size(40, 24);
            this.butAttns.TabIndex = 3;
            this.butAttns.Text = "Set";
            this.butAttns.Click += new System.EventHandler(this.butAttns_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.labStatuss);
            this.groupBox10.Location = new System.Drawing.Point(184, 24);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(168, 88);
            this.groupBox10.TabIndex = 5;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Status";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label9);
            this.groupBox7.Controls.Add(this.labVolt2s);
            this.groupBox7.Controls.Add(this.label13);
            this.groupBox7.Controls.Add(this.label15);
            this.groupBox7.Controls.Add(this.labReadyAs);
            this.groupBox7.Controls.Add(this.labVolt1s);
            this.groupBox7.Controls.Add(this.labOutputPowers);
            this.groupBox7.Controls.Add(this.label5);
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Controls.Add(this.labVolt3s);
            this.groupBox7.Controls.Add(this.label23);
            this.groupBox7.Controls.Add(this.labTemp2s);
            this.groupBox7.Controls.Add(this.labMuteins);
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Controls.Add(this.labTemperatures);
            this.groupBox7.Controls.Add(this.label2);
            this.groupBox7.Controls.Add(this.labMates);
            this.groupBox7.Controls.Add(this.label20);
            this.groupBox7.Controls.Add(this.label16);
            this.groupBox7.Controls.Add(this.labPLLs);
            this.groupBox7.Location = new System.Drawing.Point(8, 24);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(168, 392);
            this.groupBox7.TabIndex = 4;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Sensors";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 312);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 23);
            this.label9.TabIndex = 0;
            this.label9.Text = "Mate Status";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labVolt2s
            // 
            this.labVolt2s.Location = new System.Drawing.Point(104, 120);
            this.labVolt2s.Name = "labVolt2s";
            this.labVolt2s.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labVolt2s.Size = new System.Drawing.Size(56, 23);
            this.labVolt2s.TabIndex = 0;
            this.labVolt2s.Text = "N/A";
            this.labVolt2s.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 280);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(80, 23);
            this.label13.TabIndex = 0;
            this.label13.Text = "Ready Input";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 184);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(80, 23);
            this.label15.TabIndex = 0;
            this.label15.Text = "Mute Input";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labReadyAs
            // 
            this.labReadyAs.Location = new System.Drawing.Point(104, 280);
            this.labReadyAs.Name = "labReadyAs";
            this.labReadyAs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labReadyAs.Size = new System.Drawing.Size(56, 23);
            this.labReadyAs.TabIndex = 1;
            this.labReadyAs.Text = "N/A";
            this.labReadyAs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labVolt1s
            // 
            this.labVolt1s.Location = new System.Drawing.Point(104, 88);
            this.labVolt1s.Name = "labVolt1s";
            this.labVolt1s.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labVolt1s.Size = new System.Drawing.Size(56, 23);
            this.labVolt1s.TabIndex = 0;
            this.labVolt1s.Text = "N/A";
            this.labVolt1s.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labOutputPowers
            // 
            this.labOutputPowers.Location = new System.Drawing.Point(104, 24);
            this.labOutputPowers.Name = "labOutputPowers";
            this.labOutputPowers.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labOutputPowers.Size = new System.Drawing.Size(56, 23);
            this.labOutputPowers.TabIndex = 0;
            this.labOutputPowers.Text = "N/A";
            this.labOutputPowers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 23);
            this.label5.TabIndex = 0;
            this.label5.Text = "Voltage 2";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 23);
            this.label3.TabIndex = 0;
            this.label3.Text = "Voltage 1";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labVolt3s
            // 
            this.labVolt3s.Location = new System.Drawing.Point(104, 152);
            this.labVolt3s.Name = "labVolt3s";
            this.labVolt3s.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labVolt3s.Size = new System.Drawing.Size(56, 23);
            this.labVolt3s.TabIndex = 0;
            this.labVolt3s.Text = "N/A";
            this.labVolt3s.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(8, 56);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(80, 23);
            this.label23.TabIndex = 0;
            this.label23.Text = "Booster Temperature";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labTemp2s
            // 
            this.labTemp2s.Location = new System.Drawing.Point(104, 56);
            this.labTemp2s.Name = "labTemp2s";
            this.labTemp2s.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labTemp2s.Size = new System.Drawing.Size(56, 23);
            this.labTemp2s.TabIndex = 0;
            this.labTemp2s.Text = "N/A";
            this.labTemp2s.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labMuteins
            // 
            this.labMuteins.Location = new System.Drawing.Point(104, 184);
            this.labMuteins.Name = "labMuteins";
            this.labMuteins.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labMuteins.Size = new System.Drawing.Size(56, 23);
            this.labMuteins.TabIndex = 0;
            this.labMuteins.Text = "N/A";
            this.labMuteins.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 216);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(80, 23);
            this.label18.TabIndex = 0;
            this.label18.Text = "Overheated";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labTemperatures
            // 
            this.labTemperatures.Location = new System.Drawing.Point(104, 216);
            this.labTemperatures.Name = "labTemperatures";
            this.labTemperatures.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labTemperatures.Size = new System.Drawing.Size(56, 23);
            this.labTemperatures.TabIndex = 1;
            this.labTemperatures.Text = "N/A";
            this.labTemperatures.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "Output Power";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labMates
            // 
            this.labMates.Location = new System.Drawing.Point(104, 312);
            this.labMates.Name = "labMates";
            this.labMates.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labMates.Size = new System.Drawing.Size(56, 23);
            this.labMates.TabIndex = 1;
            this.labMates.Text = "N/A";
            this.labMates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 152);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(80, 23);
            this.label20.TabIndex = 0;
            this.label20.Text = "Voltage 3";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 248);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(80, 23);
            this.label16.TabIndex = 0;
            this.label16.Text = "PLL Status";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labPLLs
            // 
            this.labPLLs.Location = new System.Drawing.Point(104, 248);
            this.labPLLs.Name = "labPLLs";
            this.labPLLs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labPLLs.Size = new System.Drawing.Size(56, 23);
            this.labPLLs.TabIndex = 1;
            this.labPLLs.Text = "N/A";
            this.labPLLs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.labComs);
            this.groupBox5.Location = new System.Drawing.Point(184, 352);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(168, 64);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Communication Status";
            // 
            // labComs
            // 
            this.labComs.BackColor = System.Drawing.SystemColors.Control;
            this.labComs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labComs.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labComs.Location = new System.Drawing.Point(16, 24);
            this.labComs.Name = "labComs";
            this.labComs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labComs.Size = new System.Drawing.Size(136, 24);
            this.labComs.TabIndex = 0;
            this.labComs.Text = "N/A";
            this.labComs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.labEnas);
            this.groupBox4.Controls.Add(this.butMuteSlave);
            this.groupBox4.Location = new System.Drawing.Point(184, 120);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(168, 112);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Manual Control";
            // 
            // labEnas
            // 
            this.labEnas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labEnas.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labEnas.Location = new System.Drawing.Point(16, 24);
            this.labEnas.Name = "labEnas";
            this.labEnas.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labEnas.Size = new System.Drawing.Size(136, 24);
            this.labEnas.TabIndex = 0;
            this.labEnas.Text = "N/A";
            this.labEnas.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.labTCs);
            this.groupBox14.Controls.Add(this.labTCmodes);
            this.groupBox14.Location = new System.Drawing.Point(184, 296);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(168, 48);
            this.groupBox14.TabIndex = 7;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Temperature Compensation";
            // 
            // labTCs
            // 
            this.labTCs.Location = new System.Drawing.Point(96, 16);
            this.labTCs.Name = "labTCs";
            this.labTCs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labTCs.Size = new System.Drawing.Size(56, 23);
            this.labTCs.TabIndex = 1;
            this.labTCs.Text = "N/A";
            this.labTCs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labTCmodes
            // 
            this.labTCmodes.Location = new System.Drawing.Point(16, 16);
            this.labTCmodes.Name = "labTCmodes";
            this.labTCmodes.Size = new System.Drawing.Size(56, 23);
            this.labTCmodes.TabIndex = 0;
            this.labTCmodes.Text = "N/A";
            this.labTCmodes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem10});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem13,
            this.menuItem14,
            this.menuItem17,
            this.menuItem18,
            this.menuItem15,
            this.menuItem16,
            this.menuItem3});
            this.menuItem1.Text = "File";
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 0;
            this.menuItem13.Text = "Calibrate Power Detector Master";
            this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 1;
            this.menuItem14.Text = "Calibrate Power Detector Slave";
            this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 2;
            this.menuItem17.Text = "Calibrate Gain Control Master";
            this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 3;
            this.menuItem18.Text = "Calibrate Gain Control Slave";
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 4;
            this.menuItem15.Text = "Calibrate Temperature Compensation Master";
            this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 5;
            this.menuItem16.Text = "Calibrate Temperature Compensation Slave";
            this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 6;
            this.menuItem3.Text = "Quit";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem4,
            this.menuItem5,
            this.menuItem6,
            this.menuItem7,
            this.menuItem8,
            this.menuItem9});
            this.menuItem2.Text = "Select Port";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 0;
            this.menuItem4.Text = "COM1";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "COM2";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 2;
            this.menuItem6.Text = "COM3";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 3;
            this.menuItem7.Text = "COM4";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 4;
            this.menuItem8.Text = "COM5";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 5;
            this.menuItem9.Text = "COM6";
            this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 2;
            this.menuItem10.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem11});
            this.menuItem10.Text = "Help";
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 0;
            this.menuItem11.Text = "About";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            // 
            // MonitorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(742, 455);
            this.Controls.Add(this.sqredled);
            this.Controls.Add(this.statusbar);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.Name = "MonitorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " Monitor";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MonitorForm_Closing);
            this.Activated += new System.EventHandler(this.MonitorForm_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelComm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelVer)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop on this STA thread until the window closes or Application.Exit
			// is called.
			Application.Run(new MonitorForm());
		}

		/// <summary>
		/// Performs one transaction per pass: the command is built, sent and read on this thread,
		/// and the reply or failure is applied to the controls on the window thread.
		/// </summary>
		private void commThreadStart() {
			// Starts at 5 so the first increment reaches 6, which wraps to 0 and makes the first
			// poll "get s1" to the master.
			uint op_counter = 5;
			string cmd;

			while( CommThread != null && CommThread.IsAlive ) 
			{
				// At least 100 ms passes between transactions, on top of however long
				// TransactCommand takes.
				Thread.Sleep(100);
				poll_cycles = tc_calmode ? 8 : 6;

				// Steps 0–5 poll s1, s2 and ver of both units, and in calibration mode steps 6 and
				// 7 add s3. Example: leaving calibration at op_counter 7 gives 8 >= 6, so the
				// cycle restarts at 0.
				if( ++op_counter >= poll_cycles ) {
					op_counter = 0;
				}

				try 
				{
					// The port is opened for each transaction and closed after a successful reply.
					comport.Open();
					cmd = "";
					// A queued command takes the place of this pass's poll; the poll step it
					// displaces is skipped, not delayed.
					if( micro.commands.Count != 0 ) {
						cmd = (string)micro.commands.Dequeue();
						cmd = cmd.ToLower() ;
						// The command is lowercased first; one containing "@fd" after its first
						// character is attributed to the master, any other to the slave.
						if( cmd.LastIndexOf("@fd") > 0 ) {
							wasaddr = micro.ad_str;
						}
						else {
							wasaddr = micros.ad_str;
						}
					}
					else {
						// cycle through master and slave
						switch (op_counter)
						{
							case 0:
								cmd = "get s1 " + micro.ad_str;
								wasaddr = micro.ad_str;
								break;
							case 1:
								cmd = "get s2 " + micro.ad_str;
								wasaddr = micro.ad_str;	
								break;
							case 2:
								cmd = "get s1 " + micros.ad_str;
								wasaddr = micros.ad_str;
								break;
							case 3:
								cmd = "get s2 " + micros.ad_str;
								wasaddr = micros.ad_str;
								break; 
							case 4:
								cmd = "get ver " + micro.ad_str;
								wasaddr = micro.ad_str;
								break;
							case 5:
								cmd = "get ver " + micros.ad_str;
								wasaddr = micros.ad_str;
								break;
							case 6:
								cmd = "get s3 " + micro.ad_str;
								wasaddr = micro.ad_str;	
								break;
							case 7:
								cmd = "get s3 " + micros.ad_str;
								wasaddr = micros.ad_str;	
								break;							
						}
					}
					// The frame is a leading '/', the command, the CRC16 added by AppendCRC16, and
					// a carriage return added at the send.
					cmd = '/'+cmd;
					cmd = comport.AppendCRC16(cmd);
					string s = comport.TransactCommand(cmd + '\r');
					comport.Close();
					// Invoke blocks this thread until the delegate has run on the window thread,
					// so the next transaction never overlaps the handling of this reply.
					Invoke((MethodInvoker)delegate {	// the controls belong to the window's thread
					// The reply's first character is dropped; save_s keeps the original case for
					// the version text, while s is lowercased for matching.
					s = s.Substring(1);
					string save_s = s;
					s = s.ToLower();
					// A reply carrying a unit's address marks that unit on line and overrides
					// wasaddr, so routing follows the reply rather than the command.
					if( s.LastIndexOf("@fd") > 0 ) {
						wasaddr = micro.ad_str;
						labCom.Text = "ON LINE";
						labCom.BackColor = Color.LightGreen;
						statusPanelComm.Text = " Connected";
						sqredled.BackColor = Color.LightGreen;
						micro.connected = true;
						comm_noresponse = false;
					}
					else if( s.LastIndexOf("@fe") > 0)  {
						wasaddr = micros.ad_str;
						labComs.Text = "ON LINE";
						labComs.BackColor = Color.LightGreen;
						statusPanelComm.Text = " Connected";
						sqredled.BackColor = Color.LightGreen;
						micros.connected = true;
						comm_noresponses = false;
					}

					// The first word selects the handler, and wasaddr picks master or slave for
					// each one.
					String[] str = s.Split( new Char[] {' '});
					switch (str[0])
					{
						// Both an error reply and an unknown first word set the master's errors
						// flag, whichever unit was addressed.
						case "error" :
							micro.errors = true; break;
						case "s1" :
							if( wasaddr == micro.ad_str ) {
								process_s1(s);
							}
							else {
								process_s1s(s);
							}
							break;
						case "s2" :
							if( wasaddr == micro.ad_str ) {
								process_s2(s);
							}
							else {
								process_s2s(s);
							}
							break;
						case "t_op" :
							if( wasaddr == micro.ad_str ) {
								micro.parse_table_op(s);
							}
							else {
								micros.parse_table_op(s);
							}
							break;
						// An ok reply counts each of the unit's nonzero table counters down by
						// one, never below zero.
						case "ok" :
							if( wasaddr == micro.ad_str ) {
								if( micro.table_op > 0 )
									micro.table_op--;
								if( micro.table_tc > 0 )
									micro.table_tc--;
								if( micro.table_gc > 0 )
									micro.table_gc--;
							}
							else {
								if( micros.table_op > 0 )
									micros.table_op--;
								if( micros.table_tc > 0 )
									micros.table_tc--;
								if( micros.table_gc > 0 )
									micros.table_gc--;
							}
							break;
						case "ver" :
							if( wasaddr == micro.ad_str ) {
								// The version handler receives the reply in its original case.
								process_ver(save_s);
							}
							else {
								process_vers(save_s);
							}
							break;
						case "s3" :
							if( wasaddr == micro.ad_str ) {
								process_s3(s);
							}
							else {
								process_s3s(s);
							}
							break;
						case "t_tc" :
							if( wasaddr == micro.ad_str ) {
								micro.parse_table_tc(s);
							}
							else {
								micros.parse_table_tc(s);
							}
							break;
						case "t_gc" :
							if( wasaddr == micro.ad_str ) {
								micro.parse_table_gc(s);
							}
							else {
								micros.parse_table_gc(s);
							}
							break;
						default :
							micro.errors = true;
							break;				
					}
					});
				} catch(JH.CommBase.CommPortException e) {
					Invoke((MethodInvoker)delegate {
					// Only the message text tells a silent unit apart from other port errors. A
					// silent unit is marked off line, and NAall or NAalls, chosen by wasaddr,
					// resets its panel.
					if( e.Message == "No Response" ) {
						if( wasaddr == micro.ad_str ) {
							labCom.Text = "NO RESPONSE";
							labCom.BackColor = Color.Red;
							butMute.Enabled = false;
							comm_noresponse = true;
							micro.connected = false;
							NAall();
						}
						else {
							labComs.Text = "NO RESPONSE";
							labComs.BackColor = Color.Red;
							butMuteSlave.Enabled = false;
							comm_noresponses = true;
							micros.connected = false;
							NAalls();
						}

						if( comm_noresponse && comm_noresponses ) {
							statusPanelComm.Text = " No Response from Master & Slave";
							sqredled.BackColor = Color.Red; // are not in comm
						}
					}
					else {
						// Any other port error resets both units: the link labels go to N/A,
						// queued commands and table counters are cleared, both units are marked
						// disconnected, and the master's errors flag is set.
						statusPanelComm.Text = " Communication Error: "+e.Message;
						sqredled.BackColor = Color.Red; // are not in comm
						labCom.Text = "N/A";
						labCom.BackColor = System.Drawing.SystemColors.Control;
						labComs.Text = "N/A";
						labComs.BackColor = System.Drawing.SystemColors.Control;
						comm_noresponse = false; comm_noresponses = false;
						micro.commands.Clear();
						micro.table_op = 0;
						micro.table_tc = 0;
						micro.table_gc = 0;
						micro.connected = false;
						micros.connected = false;
						micro.errors = true;
					}
					});
				}

			}
		}

		/// <summary>
		/// Expects "ver &lt;part number&gt; &lt;revision&gt;", and shows the third word only if it
		/// starts with "rev". The check runs on the original-case text, so the first word must be
		/// exactly "ver", and with fewer than three words the title is left alone. Example: "ver
		/// 1234 rev2" gives "Master Unit: p/n 1234 rev2".
		/// </summary>
		private void process_ver(string s) {
			String[] pn;
			pn = s.Split( new Char[] {' '});
			if( pn[0] == "ver" && pn.Length > 2 ) {
				if( !pn[2].StartsWith("rev") ) {
					pn[2] = "";
				}
				groupBox1.Text = "Master Unit: p/n " + pn[1] + " " + pn[2];
			}
		}

		/// <summary>
		/// Slave counterpart of process_ver with the same rules, writing groupBox2's title.
		/// </summary>
		private void process_vers(string s) {
			String[] pn;
			pn = s.Split( new Char[] {' '});
			if( pn[0] == "ver" && pn.Length > 2 ) {
				if( !pn[2].StartsWith("rev") ) {
					pn[2] = "";
				}
				groupBox2.Text = "Slave Unit: p/n " + pn[1] + " " + pn[2];
			}
		}

		/// <summary>
		/// Parses an s1 reply into the master monitor, then repaints the master's sensor, status
		/// and control labels from OutputPower_dBm, the three voltages, SysStatus1 and
		/// DigitalInputs.
		/// </summary>
		private void process_s1(string s) {
			micro.parse_s1(s);
			// Power at or beyond ±100 dBm shows as Low or High; otherwise it shows one decimal, so
			// 23.46 becomes "23.5 dBm".
			if( micro.OutputPower_dBm <= -100 ) {
				labOutputPower.Text = string.Format("Low");
			}
			else if( micro.OutputPower_dBm >= 100 ) {
				labOutputPower.Text = string.Format("High");
			}
			else {
				labOutputPower.Text = string.Format("{0:F1}",micro.OutputPower_dBm)+" dBm";
			}
			labVolt1.Text = string.Format("{0:F1}",micro.Voltage1) + " V";
			labVolt2.Text = string.Format("{0:F1}",micro.Voltage2) + " V";
			
			// Voltage 3 is shown only when Voltage3_c is zero or less.
			if( micro.Voltage3_c <= 0 ) {
				labVolt3.Text = string.Format("{0:F1}",micro.Voltage3) + " V";
			}
			else {
				labVolt3.Text = "N/A";
			}

			// SysStatus1 bit 0x01 set means disabled, and the button then offers ENABLE. Every s1
			// reply re-enables the button that butMute_Click disabled.
			if( (micro.SysStatus1 & 0x01) == 0x01 ) {
				butMute.Text = "ENABLE";
				labEna.Text = "DISABLED";
				labEna.BackColor = Color.Red;
			}
			else
			{
				butMute.Text = "DISABLE";
				labEna.Text = "ENABLED";
				labEna.BackColor = Color.LightGreen;
			}
			butMute.Enabled = true;

			// Bit 0x02 means muted. It shows as READY (yellow) only when SysStatus1 bits 0x01,
			// 0x10, 0x20 and 0x40 (mask 0x71) are clear, inputs 0x10 and 0x20 are clear, and
			// inputs 0x01 and 0x02 are both set. Example: SysStatus1 0x02 with inputs 0x03 gives
			// READY, while inputs 0x01 give NOT READY.
			if( (micro.SysStatus1 & 0x02) == 0x02 ) {
				labStatus.Text = "MUTED";
				labStatus.BackColor = Color.Red;
				if( ((micro.SysStatus1 & 0x71) != 0) ||
					(micro.DigitalInputs & 0x10) != 0 ||
					(micro.DigitalInputs & 0x20) != 0 ||
					((micro.DigitalInputs & 0x03) != 0x03 ))
				{
					labStatus.Text += "\r\nNOT READY";
				}
				else
				{
					labStatus.BackColor = Color.Yellow;
					labStatus.Text += "\r\nREADY";
				}
			}
			else
			{
				labStatus.Text = "ACTIVE";
				labStatus.BackColor = Color.LightGreen;
			}

			// Bit 0x08 drives the mate status, bits 0x10, 0x20 and 0x40 colour voltages 1–3 red,
			// and bit 0x80 shows AUTO compensation.
			if( (micro.SysStatus1 & 0x08) == 0x08 ) {
				labMate.Text = "Muted";
			}
			else
			{
				labMate.Text = "Active";
			}

			if( (micro.SysStatus1 & 0x10) == 0x10 ) {
				labVolt1.ForeColor = Color.Red;
			}
			else
			{
				labVolt1.ForeColor = Color.Green;
			}

			if( (micro.SysStatus1 & 0x20) == 0x20 ) {
				labVolt2.ForeColor = Color.Red;
			}
			else
			{
				labVolt2.ForeColor = Color.Green;
			}

			if( (micro.SysStatus1 & 0x40) == 0x40 ) {
				labVolt3.ForeColor = Color.Red;
			}
			else
			{
				labVolt3.ForeColor = Color.Green;
			}

			if( (micro.SysStatus1 & 0x80) == 0x80 ) {
				labTCmode.Text = "AUTO";
			}
			else
			{
				labTCmode.Text = "MANUAL";
			}

			// DigitalInputs bits: 0x01 set means mute input off, 0x02 set means ready input OK,
			// 0x10 set means overheated, and 0x20 set means PLL failed.
			if( (micro.DigitalInputs & 0x01) == 0x01 ) {
				labMutein.Text = "OFF";
				labMutein.ForeColor = Color.Green;
			}
			else
			{
				labMutein.Text = "ON";
				labMutein.ForeColor = Color.Red;
			}

			if( (micro.DigitalInputs & 0x02) == 0x02 ) {
				labReadyA.Text = "OK";
				labReadyA.ForeColor = Color.Green;
			}
			else
			{
				labReadyA.Text = "NO";
				labReadyA.ForeColor = Color.Red;
			}

			if( (micro.DigitalInputs & 0x10) == 0x10 ) {
				labTemperature.Text = "YES";
				labTemperature.ForeColor = Color.Red;
			}
			else
			{
				labTemperature.Text = "NO";
				labTemperature.ForeColor = Color.Green;
			}

			if( (micro.DigitalInputs & 0x20) == 0x20 ) {
				labPLL.Text = "FAILED";
				labPLL.ForeColor = Color.Red;
			}
			else
			{
				labPLL.Text = "OK";
				labPLL.ForeColor = Color.Green;
			}
		}

		/// <summary>
		/// Slave counterpart of process_s1, using micros and the slave labels with the same bit
		/// rules.
		/// </summary>
		private void process_s1s(string s) {
			micros.parse_s1(s);
			if( micros.OutputPower_dBm <= -100 ) {
				labOutputPowers.Text = string.Format("Low");
			}
			else if( micros.OutputPower_dBm >= 100 ) {
				labOutputPowers.Text = string.Format("High");
			}
			else {
				labOutputPowers.Text = string.Format("{0:F1}",micros.OutputPower_dBm) + " dBm";
			}
			labVolt1s.Text = string.Format("{0:F1}",micros.Voltage1) + " V";
			labVolt2s.Text = string.Format("{0:F1}",micros.Voltage2) + " V";
			
			if( micros.Voltage3_c <= 0 ) {
				labVolt3s.Text = string.Format("{0:F1}",micros.Voltage3) + " V";
			}
			else {
				labVolt3s.Text = "N/A";
			}

			if( (micros.SysStatus1 & 0x01) == 0x01 ) {
				butMuteSlave.Text = "ENABLE";
				labEnas.Text = "DISABLED";
				labEnas.BackColor = Color.Red;
			}
			else
			{
				butMuteSlave.Text = "DISABLE";
				labEnas.Text = "ENABLED";
				labEnas.BackColor = Color.LightGreen;
			}
			butMuteSlave.Enabled = true;

			if( (micros.SysStatus1 & 0x02) == 0x02 ) {
				labStatuss.Text = "MUTED";
				labStatuss.BackColor = Color.Red;
				if( ((micros.SysStatus1 & 0x71) != 0) ||
					(micros.DigitalInputs & 0x10) != 0 ||
					(micros.DigitalInputs & 0x20) != 0 ||
					((micros.DigitalInputs & 0x03) != 0x03 ))
				{
					labStatuss.Text += "\r\nNOT READY";
				}
				else
				{
					labStatuss.BackColor = Color.Yellow;
					labStatuss.Text += "\r\nREADY";
				}
			}
			else
			{
				labStatuss.Text = "ACTIVE";
				labStatuss.BackColor = Color.LightGreen;
			}

			if( (micros.SysStatus1 & 0x08) == 0x08 ) {
				labMates.Text = "Muted";
			}
			else
			{
				labMates.Text = "Active";
			}

			if( (micros.SysStatus1 & 0x10) == 0x10 ) {
				labVolt1s.ForeColor = Color.Red;
			}
			else
			{
				labVolt1s.ForeColor = Color.Green;
			}

			if( (micros.SysStatus1 & 0x20) == 0x20 ) {
				labVolt2s.ForeColor = Color.Red;
			}
			else
			{
				labVolt2s.ForeColor = Color.Green;
			}

			if( (micros.SysStatus1 & 0x40) == 0x40 ) {
				labVolt3s.ForeColor = Color.Red;
			}
			else
			{
				labVolt3s.ForeColor = Color.Green;
			}

			if( (micros.SysStatus1 & 0x80) == 0x80 ) {
				labTCmodes.Text = "AUTO";
			}
			else
			{
				labTCmodes.Text = "MANUAL";
			}

			if( (micros.DigitalInputs & 0x01) == 0x01 ) {
				labMuteins.Text = "OFF";
				labMuteins.ForeColor = Color.Green;
			}
			else
			{
				labMuteins.Text = "ON";
				labMuteins.ForeColor = Color.Red;
			}

			if( (micros.DigitalInputs & 0x02) == 0x02 ) {
				labReadyAs.Text = "OK";
				labReadyAs.ForeColor = Color.Green;
			}
			else
			{
				labReadyAs.Text = "NO";
				labReadyAs.ForeColor = Color.Red;
			}

			if( (micros.DigitalInputs & 0x10) == 0x10 ) {
				labTemperatures.Text = "YES";
				labTemperatures.ForeColor = Color.Red;
			}
			else
			{
				labTemperatures.Text = "NO";
				labTemperatures.ForeColor = Color.Green;
			}
			if( (micros.DigitalInputs & 0x20) == 0x20 ) {
				labPLLs.Text = "FAILED";
				labPLLs.ForeColor = Color.Red;
			}
			else
			{
				labPLLs.Text = "OK";
				labPLLs.ForeColor = Color.Green;
			}
		}
		/// <summary>
		/// Parses an s2 reply into the master monitor and shows the gain control without its sign,
		/// so -12.34 becomes "12.3 dB". It also enables the attenuator button and shows
		/// Temperature2 and Dac1Code as integers.
		/// </summary>
		private void process_s2(string s) {
			micro.parse_s2(s);
			labAttn.Text = System.Math.Abs(micro.GainControl_dB).ToString("F1") + " dB";
			butAttn.Enabled = true;
			labTemp2.Text = micro.Temperature2.ToString("D") + " °C";
			labTC.Text = micro.Dac1Code.ToString("D");
		}
		/// <summary>
		/// Slave counterpart of process_s2.
		/// </summary>
		private void process_s2s(string s) {
			micros.parse_s2(s);
			butAttns.Enabled = true;
			labAttns.Text = System.Math.Abs(micros.GainControl_dB).ToString("F1") + " dB";
			labTemp2s.Text = micros.Temperature2.ToString("D") + " °C";
			labTCs.Text = micros.Dac1Code.ToString("D");
		}
		
		/// <summary>
		/// The s3 reply is only stored in the monitor; no label here shows it.
		/// </summary>
		private void process_s3(string s) {
			micro.parse_s3(s);
		}
		private void process_s3s(string s) {
			micros.parse_s3(s);
		}

		/// <summary>
		/// Queues a mute toggle opposite to the last reported state, then a "get s1" so that reply
		/// refreshes the labels and re-enables the button. Queued commands run ahead of polling,
		/// one per pass.
		/// </summary>
		private void butMute_Click(object sender, System.EventArgs e)
		{
			if( (micro.SysStatus1 & 0x01) == 0x01 )
				micro.commands.Enqueue("set mute off " + micro.ad_str);
			else
				micro.commands.Enqueue("set mute on " + micro.ad_str);
			micro.commands.Enqueue("get s1 " + micro.ad_str);

			butMute.Text = "Command Sent";
			butMute.Enabled = false;
		}

		/// <summary>
		/// Aborts the communication thread and clears the field that also serves as the loop's
		/// condition.
		/// </summary>
		private void MonitorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if( CommThread != null && CommThread.IsAlive ) 
			{
				CommThread.Abort();
				CommThread = null;
			}
		}

		/// <summary>
		/// Same as butMute_Click but for the slave. The commands go onto the master monitor's
		/// queue, the only one the thread drains, and the slave address in each command routes it.
		/// </summary>
		private void butMuteSlave_Click(object sender, System.EventArgs e)
		{
			if( (micros.SysStatus1 & 0x01) == 0x01 )
				micro.commands.Enqueue("set mute off " + micros.ad_str);
			else
				micro.commands.Enqueue("set mute on " + micros.ad_str);
			micro.commands.Enqueue("get s1 " + micros.ad_str);

			butMuteSlave.Text = "Command Sent";
			butMuteSlave.Enabled = false;
		}
		
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Each port item saves its port, resets the display and queued commands through
		/// uncheckmenuitems, then checks itself.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			comport.setregistryport("COM1");
			uncheckmenuitems(comport.getportname());
			menuItem4.Checked = true;
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			comport.setregistryport("COM2");
			uncheckmenuitems(comport.getportname());
			menuItem5.Checked = true;
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			comport.setregistryport("COM3");
			uncheckmenuitems(comport.getportname());
			menuItem6.Checked = true;
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			comport.setregistryport("COM4");
			uncheckmenuitems(comport.getportname());
			menuItem7.Checked = true;
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			comport.setregistryport("COM5");
			uncheckmenuitems(comport.getportname());
			menuItem8.Checked = true;
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			comport.setregistryport("COM6");
			uncheckmenuitems(comport.getportname());
			menuItem9.Checked = true;
		}
		/// <summary>
		/// Clears the status bar text, the no-response flags and all queued commands, and unchecks
		/// every port item; the port argument only sets the port panel.
		/// </summary>
		private void uncheckmenuitems(string port) {
			statusPanelPort.Text = " "+port;
			statusPanelComm.Text = "";
			statusPanelVer.Text = "";
			menuItem4.Checked = false;
			menuItem5.Checked = false;
			menuItem6.Checked = false;
			menuItem7.Checked = false;
			menuItem8.Checked = false;
			menuItem9.Checked = false;
			sqredled.BackColor = System.Drawing.SystemColors.Control;
			comm_noresponse = false;
			comm_noresponses = false;
			micro.commands.Clear();
		}
		
		/// <summary>
		/// Checks the item that matches the saved port; a name other than COM1–COM6 leaves every
		/// item unchecked.
		/// </summary>
		private void setmenuitem(string port) {
			if( port == "COM1" ) {
				menuItem4.Checked = true;
			
			}
			else if ( port == "COM2" ) {
				menuItem5.Checked = true;
			}
			else if ( port == "COM3" ) {
				menuItem6.Checked = true;
			}
			else if ( port == "COM4" ) {
				menuItem7.Checked = true;
			}
			else if ( port == "COM5" ) {
				menuItem8.Checked = true;
			}
			else if ( port == "COM6" ) {
				menuItem9.Checked = true;
			}
		}

		/// <summary>
		/// Returns every master display field to N/A and default colours, disables the master's
		/// buttons and removes the part number from the title; labCom is left to the caller.
		/// </summary>
		private void NAall() {
			string na = "N/A";
			labStatus.Text = na;
			labEna.Text = na;
			labMate.Text = na;
			labReadyA.Text = na;
			labTemperature.Text = na;
			labPLL.Text = na;
			labMutein.Text = na;
			labVolt1.Text = na;
			labVolt2.Text = na;
			labVolt3.Text = na;
			labTemp2.Text = na;
			labOutputPower.Text = na;
			labAttn.Text = na;
			butMute.Enabled = false;
			butAttn.Enabled = false;
			labEna.BackColor = System.Drawing.SystemColors.Control;
			labStatus.BackColor = System.Drawing.SystemColors.Control;
			labVolt1.ForeColor = System.Drawing.SystemColors.ControlText;
			labVolt2.ForeColor = System.Drawing.SystemColors.ControlText;
			labVolt3.ForeColor = System.Drawing.SystemColors.ControlText;
			labMutein.ForeColor = System.Drawing.SystemColors.ControlText;
			labTemperature.ForeColor = System.Drawing.SystemColors.ControlText;
			labPLL.ForeColor = System.Drawing.SystemColors.ControlText;
			labReadyA.ForeColor = System.Drawing.SystemColors.ControlText;
			groupBox1.Text = "Master Unit";
			labTC.Text = na;
			labTCmode.Text = na;
		}
		/// <summary>
		/// Slave counterpart of NAall, leaving labComs to the caller.
		/// </summary>
		private void NAalls() {
			string na = "N/A";
			labStatuss.Text = na;
			labEnas.Text = na;
			labMates.Text = na;
			labReadyAs.Text = na;
			labTemperatures.Text = na;
			labPLLs.Text = na;
			labMuteins.Text = na;
			labVolt1s.Text = na;
			labVolt2s.Text = na;
			labVolt3s.Text = na;
			labTemp2s.Text = na;
			labOutputPowers.Text = na;
			labAttns.Text = na;
			butMuteSlave.Enabled = false;
			butAttns.Enabled = false;
			labEnas.BackColor = System.Drawing.SystemColors.Control;
			labStatuss.BackColor = System.Drawing.SystemColors.Control;
			labVolt1s.ForeColor = System.Drawing.SystemColors.ControlText;
			labVolt2s.ForeColor = System.Drawing.SystemColors.ControlText;
			labVolt3s.ForeColor = System.Drawing.SystemColors.ControlText;
			labMuteins.ForeColor = System.Drawing.SystemColors.ControlText;
			labTemperatures.ForeColor = System.Drawing.SystemColors.ControlText;
			labPLLs.ForeColor = System.Drawing.SystemColors.ControlText;
			labReadyAs.ForeColor = System.Drawing.SystemColors.ControlText;
			groupBox2.Text = "Slave Unit";
			labTCs.Text = na;
			labTCmodes.Text = na;
		}
		private void menuItem11_Click(object sender, System.EventArgs e) {
			AbForm = new About();
			AbForm.ShowDialog();
		}

		private void butAttn_Click(object sender, System.EventArgs e)
		{
			// The dialogs take the target unit first and the master second; the second argument is
			// always the master, whose queue the communication thread drains.
			SetAttnForm = new SetAttn(micro, micro);
			SetAttnForm.ShowDialog();
		}

		private void butAttns_Click(object sender, System.EventArgs e)
		{
			SetAttnForm = new SetAttn(micros, micro);
			SetAttnForm.ShowDialog();
		}

		private void menuItem13_Click(object sender, System.EventArgs e)
		{
			OPform = new OutputPowerView(micro, micro);
			OPform.ShowDialog();
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			OPform = new OutputPowerView(micros, micro);
			OPform.ShowDialog();		
		}

		private void menuItem15_Click(object sender, System.EventArgs e)
		{
			TCform = new TCview(micro, micro);
			// ShowDialog returns only when the dialog closes, so the flag is set just while it is
			// open and s3 is polled meanwhile.
			tc_calmode = true;
			TCform.ShowDialog();
			tc_calmode = false;
		}

		private void menuItem16_Click(object sender, System.EventArgs e)
		{
			TCform = new TCview(micros, micro);
			// Same as the master case: s3 polling stays on only while the slave's dialog is open.
			tc_calmode = true;
			TCform.ShowDialog();
			tc_calmode = false;
		}

		private void menuItem17_Click(object sender, System.EventArgs e)
		{
			GCform = new GainControlView(micro, micro);
			GCform.ShowDialog();
		}

		private void menuItem18_Click(object sender, System.EventArgs e)
		{
			GCform = new GainControlView(micros, micro);
			GCform.ShowDialog();
		}

		private void MonitorForm_Activated(object sender, System.EventArgs e)
		{
			// Repaints the whole window each time it becomes active.
			this.Refresh();
		}
	}
}
