/*
 * Modal About dialog showing the program title and its product version; its one OK button is both
 * accept and cancel button, so Enter or Escape closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
//------------------------------------------------
namespace monitor854
{
	public class About : Form
	{
		private Label label1;
		private Label label2;
		private Button button1;
//------------------------------------------------
		public About()
		{
			InitializeComponent();
			label2.Text = "Version " + Application.ProductVersion;
		}
//------------------------------------------------
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.button1 = new Button();
			this.SuspendLayout();
			//label1
			//
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new Point(16,16);
			this.label1.Name = "label1";
			this.label1.Size = new Size(208,24);
			this.label1.TabIndex = 0;
			this.label1.Text = "854 Monitor";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//label2
			//
			this.label2.Location = new Point(16,48);
			this.label2.Name = "label2";
			this.label2.Size = new Size(208,20);
			this.label2.TabIndex = 1;
			this.label2.Text = "Version";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//button1
			//
			this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new Point(80,80);
			this.button1.Name = "button1";
			this.button1.Size = new Size(80,26);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//About
			//
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(240, 120);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " About";
			this.ResumeLayout(false);
		}
//------------------------------------------------
		void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
