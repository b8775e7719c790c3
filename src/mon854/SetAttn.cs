/*
 * Dialog that sets a unit's attenuator in whole dB. It opens at the unit's current GainControl_dB,
 * and Set queues a set gc command followed by a get s2 request, both carrying the unit's ad_str,
 * on the master's command queue before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
//------------------------------------------------
namespace monitor854
{
	public class SetAttn : Form
	{
		private AmplifierMonitor micro = null;
		private AmplifierMonitor micromaster = null;
		private Label label1;
		private NumericUpDown numericUpDown1;
		private Button button1;
		private Button button2;
//------------------------------------------------
		public SetAttn(AmplifierMonitor m, AmplifierMonitor master)
		{
			InitializeComponent();
			micro = m;
			micromaster = master;
			// The magnitude is rounded, so -12.4 dB shows as 12; a value outside 0 to rows_gc - 1
			// makes the NumericUpDown throw.
			numericUpDown1.Value = (int)Math.Round(Math.Abs(micro.GainControl_dB));
			if (micro.ad_str == "@fd")
				Text = " Set Attenuator (Master Unit)";
			else
				Text = " Set Attenuator (Slave Unit)";
		}
//------------------------------------------------
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.numericUpDown1 = new NumericUpDown();
			this.button1 = new Button();
			this.button2 = new Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			//label1
			//
			this.label1.Location = new Point(16,20);
			this.label1.Name = "label1";
			this.label1.Size = new Size(104,20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Attenuation, dB";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//numericUpDown1
			//
			this.numericUpDown1.Location = new Point(128,18);
			this.numericUpDown1.Maximum = new Decimal(new int[] {
																	AmplifierMonitor.rows_gc - 1,
																	0,
																	0,
																	0});
			this.numericUpDown1.Minimum = new Decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new Size(64,20);
			this.numericUpDown1.TabIndex = 1;
			this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//button1
			//
			this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new Point(16,60);
			this.button1.Name = "button1";
			this.button1.Size = new Size(80,26);
			this.button1.TabIndex = 2;
			this.button1.Text = "Set";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//button2
			//
			this.button2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new Point(112,60);
			this.button2.Name = "button2";
			this.button2.Size = new Size(80,26);
			this.button2.TabIndex = 3;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			//SetAttn
			//
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(208, 102);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetAttn";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " Set Attenuator";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
		}
//------------------------------------------------
		void button1_Click(object sender, System.EventArgs e)
		{
			micro.NewGainControl_dB = (int)numericUpDown1.Value;
			micromaster.commands.Enqueue("set gc " + String.Format("{0:D}",micro.NewGainControl_dB) + " " + micro.ad_str);
			micromaster.commands.Enqueue("get s2 " + micro.ad_str);
			Close();
		}
//------------------------------------------------
		void button2_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
