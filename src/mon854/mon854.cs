/*
 * Provides the serial link, reply decoding and table editing for an amplifier monitor. LineTerm is
 * a CommLine set to 9600 baud, no handshake and CR-terminated lines; it takes its port name from
 * the per-user application registry and can append a CRC-16 to a command string. AmplifierMonitor
 * decodes space-separated reply lines whose first word is s1, s2, s3, t_op, t_gc or t_tc into
 * public fields and fixed-size tables. OP_ListView shows and edits a 32-row table of ADC codes
 * against output power, sized by AmplifierMonitor.rows_op. It edits cells through an overlaid text
 * box, and it can also fill the table from a DataTable pasted from Excel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using JH.CommBase;

namespace monitor854
{
	/// <summary>
	/// Serial terminal that sends or transacts text commands; comport must hold the port name
	/// before the settings below are built.
	/// </summary>
	public class LineTerm: CommLine
	{
		private string comport;
		public void SendCommand(string s)          // send command to terminal
		{
			Send(s);
			return;
		}
		/// <summary>
		/// Computes a CRC-16 over the ASCII bytes of cmd, MSB first, with polynomial 0x1021 and
		/// initial value zero. It appends the result as four uppercase hex digits, so an empty cmd
		/// returns just "0000".
		/// </summary>
		public string AppendCRC16(string cmd)
		{
			uint size, k;
			uint crc;
			int byte_key = 0;
			byte[] b;

			size=(uint)System.Text.Encoding.ASCII.GetByteCount(cmd);
			b = System.Text.Encoding.ASCII.GetBytes(cmd);

			crc=0;
			k=size;
			while(k--!=0)
			{
				// Each byte is XORed into the high half of the 16-bit register before its eight
				// shift steps.
				crc = (ushort)(crc ^ ((uint)b[byte_key++] << 8));
				for(int i=0;i<8;i++)
				{
					// When the top bit is set, the bit shifted out is dropped by the ushort cast
					// and the polynomial is folded in.
					if((crc & 0x8000) == 0x8000) 
					{
						crc = (ushort)((crc << 1) ^ 0x1021);
					}
					else 
					{
						crc = (ushort)(crc << 1);
					} 
				}
			}

			string outcmd = cmd + String.Format("{0:X4}", crc);
			return outcmd;
		}

		public string TransactCommand(string s)
		{
			return Transact(s);
		}
		/// <summary>
		/// Builds the port settings from comport, which must be set first (port name plus ":").
		/// Lines end on CR, so Transact returns one reply per CR-terminated line.
		/// </summary>
		protected override CommBase.CommBaseSettings CommSettings()
		{
			CommLineSettings cs = new CommLineSettings();
			cs.SetStandard(comport + ":",9600,CommBase.Handshake.none);
			cs.rxTerminator = CommBase.ASCII.CR;
			Setup(cs);
			return cs;
		}
		public void setportname(string s)
		{
			comport = s;
			return;
		}
		public string getportname()
		{
			return comport;
		}
		/// <summary>
		/// Reads the port name from the per-user application registry. On first run it stores COM1
		/// as the default. On any registry failure it falls back to COM1 in memory without writing
		/// anything.
		/// </summary>
		public void initregistryport()
		{
			try {
				comport = (string)Application.UserAppDataRegistry.GetValue("COMPort");
				if (comport == null) {
					Application.UserAppDataRegistry.SetValue("COMPort","COM1");
					comport = "COM1";
					Application.UserAppDataRegistry.SetValue("Contact","Alex Sample, alex.sample@mail.example");
				}
			}
			catch (Exception e) {
				comport = "COM1";
			}
			return;
		}		

		/// <summary>
		/// Writes the port to the registry only when it differs from the stored value. If the
		/// registry throws, the new port still takes effect in memory.
		/// </summary>
		public void setregistryport(string port)
		{
			try {
				comport = (string)Application.UserAppDataRegistry.GetValue("COMPort");
				if (comport != port) {
					Application.UserAppDataRegistry.SetValue("COMPort",port);
					comport = port;
				}
			}
			catch (Exception e) {
				comport = port;
			}
			return;
		}		
	}
	/// <summary>
	/// Holds the most recently decoded monitor readings and calibration tables. Raw fields (suffix
	/// _c or _code) keep the numbers as received, and the other fields hold scaled values derived
	/// from them.
	/// </summary>
	public class AmplifierMonitor
	{
		/// <summary>
		/// Row counts of the output-power, gain-control and temperature-compensation tables; they
		/// size the arrays in the constructor and OP_ListView's rows.
		/// </summary>
		public const int rows_op = 32;
		public const int rows_gc = 41;
		public const int rows_tc = 16;

		public Queue commands = new Queue();
		public bool connected = false;
		public bool errors = false;
		public bool s2data_valid = false;
		public string Version;
		public string ad_str;

		public int OutputPower_c;
		public int ReflectedPower_c;
		public double OutputPower_dBm;
		public double Vswr;
		public int Voltage1_c;
		public int Voltage2_c;
		public int Voltage3_c;
		public int DigitalInputs;
		public int SysStatus1;
		public int SysStatus2;
		public double OutputPower_V;
		public double ReflectedPower_V;
		public double Voltage1;
		public double Voltage2;
		public double Voltage3;
		public int GainControl_code;
		public double GainControl_dB;
		public int TempControl_code;
		public double TempComp_dB;
		public int Temperature1_c;
		public int Temperature2_c;
		public int Temperature3_c;
		public int Dac0Code;
		public int Dac1Code;
		public int Temperature1;
		public int Temperature2;
		public int Temperature3;
		public double Dac0Volts;
		public double Dac1Volts;
		public int Temperature1_code;
		public int Temperature2_code;
		public int Temperature3_code;
		public int Voltage1_code;
		public int Voltage2_code;
		public int Voltage3_code;
		public int[] VoltageCodeTable;
		public int[] PowerTable;
		public int[] GainTable;
		public int[] TempCompTable;
		public int[] TempCodeTable;
		public int table_op;
		public int table_gc;
		public int table_tc;
		public int NewGainControl_dB;
		public AmplifierMonitor(string s)
		{
			ad_str = s;
			VoltageCodeTable = new int[rows_op];
			PowerTable = new int[rows_op];
			GainTable = new int[rows_gc];
			TempCompTable = new int[rows_tc];
			TempCodeTable = new int[rows_tc];
		}
		/// <summary>
		/// Splits on single spaces and reads tokens by position, so an s1 line needs eleven tokens.
		/// Lines with another first word are ignored, and a malformed number throws from Parse.
		/// </summary>
		public void parse_s1(string s)
		{
			char[] dl = {' '};
			string[] s1_words;

			s1_words = s.Split(dl);
			if(s1_words[0]=="s1")
			{
				OutputPower_c = Int32.Parse(s1_words[1]);
				ReflectedPower_c = Int32.Parse(s1_words[2]);
				// Power arrives in tenths of dBm and VSWR in hundredths, e.g. "235" gives 23.5 dBm
				// and "150" gives 1.50.
				OutputPower_dBm = Double.Parse(s1_words[3])/10;
				Vswr = Double.Parse(s1_words[4])/100;
				Voltage1_c = Int32.Parse(s1_words[5]);
				Voltage2_c = Int32.Parse(s1_words[6]);
				Voltage3_c = Int32.Parse(s1_words[7]);
				// These three tokens are hexadecimal bit fields, not decimal counts.
				DigitalInputs = Int32.Parse(s1_words[8], System.Globalization.NumberStyles.AllowHexSpecifier);
				SysStatus1 = Int32.Parse(s1_words[9], System.Globalization.NumberStyles.AllowHexSpecifier);
				SysStatus2 = Int32.Parse(s1_words[10], System.Globalization.NumberStyles.AllowHexSpecifier);
				// ADC codes are scaled to a 5 V, 1024-step range: code 512 gives 2.5 V. Supply
				// readings arrive in hundredths, so 1200 gives 12.00.
				OutputPower_V = OutputPower_c*5.0/1024;
				ReflectedPower_V = ReflectedPower_c*5.0/1024;
				Voltage1 = Voltage1_c/100.0;
				Voltage2 = Voltage2_c/100.0;
				Voltage3 = Voltage3_c/100.0;
			}
			return;
		}
		/// <summary>
		/// Decodes a nine-token s2 line. Temperatures are taken as received, and DAC codes use the
		/// same 5 V/1024 scale as parse_s1.
		/// </summary>
		public void parse_s2(string s)
		{
			char[] dl = {' '};
			string[] s2_words;

			s2_words = s.Split(dl);
			if(s2_words[0]=="s2")
			{
				GainControl_code = Int32.Parse(s2_words[1]);
				GainControl_dB = Double.Parse(s2_words[2])/10;
				TempControl_code = Int32.Parse(s2_words[3]);

				Temperature1_c = Int32.Parse(s2_words[4]);
				Temperature2_c = Int32.Parse(s2_words[5]);
				Temperature3_c = Int32.Parse(s2_words[6]);
				Dac0Code = Int32.Parse(s2_words[7]);
				Dac1Code = Int32.Parse(s2_words[8]);

				Temperature1 = Temperature1_c;
				Temperature2 = Temperature2_c;
				Temperature3 = Temperature3_c;
				Dac0Volts = Dac0Code*5.0/1024;
				Dac1Volts = Dac1Code*5.0/1024;

				// Set only after every token has parsed, so a line that throws part-way never
				// marks the data valid.
				s2data_valid = true;
			}
			return;
		}
		/// <summary>
		/// Stores the six raw codes of an s3 line without scaling.
		/// </summary>
		public void parse_s3(string s)
		{
			char[] dl = {' '};
			string[] s3_words;

			s3_words = s.Split(dl);
			if(s3_words[0]=="s3")
			{
				Temperature1_code = Int32.Parse(s3_words[1]);
				Temperature2_code = Int32.Parse(s3_words[2]);
				Temperature3_code = Int32.Parse(s3_words[3]);
				Voltage1_code = Int32.Parse(s3_words[4]);
				Voltage2_code = Int32.Parse(s3_words[5]);
				Voltage3_code = Int32.Parse(s3_words[6]);
			}
			return;
		}
		/// <summary>
		/// Stores one row of the output-power table from "t_op index vcode power". table_op counts
		/// down by one on every call, whatever the line holds, and stops at zero.
		/// </summary>
		public void parse_table_op(string s)
		{
			if(table_op>0) table_op--;
			int i;
			char[] dl = {' '};
			string[] words;

			words = s.Split(dl);
			if(words[0]=="t_op")
			{
				// The row index comes from the line itself and selects the slot in both tables.
				i = Int32.Parse(words[1]);
				VoltageCodeTable[i] = Int32.Parse(words[2]);
				PowerTable[i] = Int32.Parse(words[3]);
			}
			return;
		}
		/// <summary>
		/// Same pattern for the temperature-compensation table, which has two values per row.
		/// </summary>
		public void parse_table_tc(string s)
		{
			if(table_tc>0) table_tc--;
			int i;
			char[] dl = {' '};
			string[] words;

			words = s.Split(dl);
			if(words[0]=="t_tc")
			{
				i = Int32.Parse(words[1]);
				TempCompTable[i] = Int32.Parse(words[2]);
				TempCodeTable[i] = Int32.Parse(words[3]);
			}
			return;
		}
		/// <summary>
		/// Same pattern for the gain-control table, which has one value per row.
		/// </summary>
		public void parse_table_gc(string s)
		{
			if(table_gc>0) table_gc--;
			int i;
			char[] dl = {' '};
			string[] words;

			words = s.Split(dl);
			if(words[0]=="t_gc")
			{
				i = Int32.Parse(words[1]);
				GainTable[i] = Int32.Parse(words[2]);
			}
			return;
		}
	}
    /// <summary>
    /// Label painted by the control itself into an off-screen buffer, which reduces flicker when
    /// its text is updated often.
    /// </summary>
    public class DoubleBufferedLabel: Label 
    {
        public DoubleBufferedLabel() : base()
        {
		    SetStyle( //http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpguide/html/cpconusingxpthemeswithowner-drawncontrols.asp
			    ControlStyles.AllPaintingInWmPaint |
			    ControlStyles.UserPaint |
			    ControlStyles.DoubleBuffer, true);
        }
    }
    /// <summary>
    /// GroupBox with the same double-buffered painting styles as DoubleBufferedLabel.
    /// </summary>
    public class DoubleBufferedGroupBox : GroupBox 
    {
        public DoubleBufferedGroupBox() : base()
        {
		    SetStyle( //http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpguide/html/cpconusingxpthemeswithowner-drawncontrols.asp
			    ControlStyles.AllPaintingInWmPaint |
			    ControlStyles.UserPaint |
			    ControlStyles.DoubleBuffer, true);
        }

    }
	/// <summary>
	/// Details-view list of the output-power table. Values live in _vcode and _power (power in
	/// tenths of dBm), and the visible items are kept in step with them. A double-click opens an
	/// edit box over one cell, and committing an edit raises Changed.
	/// </summary>
	public class OP_ListView: ListView
	{
        /// <summary>
        /// Last mouse-down position, read by OPDoubleClick to find the clicked column.
        /// </summary>
        private int X = 0;
        private int Y = 0;
        private int subItemSelected = 0;
        /// <summary>
        /// Row under the last mouse-down, or null when the click missed every row.
        /// </summary>
        private ListViewItem li;
        private string subItemText;
        private const int rows = AmplifierMonitor.rows_op;
        private int[] _vcode = new int[rows];
        private int[] _power = new int[rows];
        private TextBox editBox = new TextBox();
        public event ChangedEventHandler Changed;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        ColumnHeader columnHeader3;

		public OP_ListView() : base() 
		{
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			columnHeader3 = new ColumnHeader();
			
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                          this.columnHeader1,
                                                                          this.columnHeader2,
                                                                          this.columnHeader3});
			this.Dock = DockStyle.None;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.View = View.Details;
			this.FullRowSelect = true;
			this.AutoArrange = false;
			this.MultiSelect = false;
			this.Scrollable = true;
			this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.Name = "listView1";
			this.Size = new System.Drawing.Size(0, 0);
			this.TabIndex = 0;
			this.MouseDown += new MouseEventHandler(this.OPMouseDown);
			this.DoubleClick += new System.EventHandler(this.OPDoubleClick);
			this.GridLines = true;

			// columnHeader1
			this.columnHeader1.Text = "#";
			this.columnHeader1.TextAlign = HorizontalAlignment.Center;
			this.columnHeader1.Width = 25;

			// columnHeader2
			this.columnHeader2.Text = "ADC Code";
			this.columnHeader2.TextAlign = HorizontalAlignment.Center;
			this.columnHeader2.Width = 70;

			// columnHeader3
			this.columnHeader3.Text = "Output Power, dBm";
			this.columnHeader3.TextAlign = HorizontalAlignment.Center;
			this.columnHeader3.Width = 110;

            // TextBox
            editBox.Size = new System.Drawing.Size(0, 0);
            editBox.Location = new System.Drawing.Point(0, 0);
            // The edit box is a child of the list so its location can be given in list
            // coordinates.
            this.Controls.AddRange(new Control[] {this.editBox});
            editBox.KeyPress += new KeyPressEventHandler(this.EditOver);
            editBox.LostFocus += new EventHandler(this.FocusOver);
            editBox.BackColor = Color.Yellow;
            editBox.BorderStyle = BorderStyle.None;
            editBox.Hide();
            editBox.Text = "";
			editBox.TextAlign = HorizontalAlignment.Center;

            // items
            string[] str = new string[3];
            str[0] = "";
            str[1] = "0";
            str[2] = "0";
            // Row numbers shown in the first column are 1-based, while the arrays are 0-based.
            for(int i=0; i<rows; i++) {
                _vcode[i] = 0;
                _power[i] = 0;
                str[0] = ""+(i+1);
                this.Items.Add(new ListViewItem(str));
            }
		}
        /// <summary>
        /// Replaces the whole ListViewItem for the row. Power p is in tenths, so 235 displays as
        /// "23.5".
        /// </summary>
        public void UpdateRow(int row, int v, int p)
        {
            _vcode[row] = v;
            _power[row] = p;
            string[] str = new string[3];
            str[0] = ""+(row+1);
            str[1] = String.Format("{0:D}", v);
            str[2] = String.Format("{0:F1}", p/10.0);
            this.Items[row] = new ListViewItem(str);
        }
        public int getvoltcode(int row)
        {
            return _vcode[row];
        }
        /// <summary>
        /// Converts the code to millivolts on the 5 V/1024 scale, then rounds to units of 10 mV.
        /// For example, code 512 gives 2500 mV, then (2500+5)/10 = 250.
        /// </summary>
        public int getvolt(int row)
        {
            return (_vcode[row]*5000/1024+5)/10;
        }
        public int getpower(int row)
        {
            return _power[row];
        }
        /// <summary>
        /// Enter commits the edit to the column chosen at double-click and Escape discards it. In
        /// both cases the box is hidden and focus returns to the list.
        /// </summary>
        private void EditOver(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13) 
            {
                string str = editBox.Text;
                int index = this.SelectedIndices[0];                
                if(subItemSelected==1) {
                    try {
                        int i = Int32.Parse(str);
                        // Codes are limited to 0 to 1023, the range of a 10-bit ADC matching the
                        // 1024-step scale. Out-of-range values are reported and leave the cell
                        // unchanged.
                        if(i>=0 && i<=1023) {
                            _vcode[index] = i;
                            li.SubItems[subItemSelected].Text = String.Format("{0:D}", i);
                            if(Changed!=null) Changed(this,e);
                        }
                        else MessageBox.Show("Valid voltage code range: 0 to 1023","Error");
                    }
                    catch {
                        MessageBox.Show("Number Format","Error");
                    }
                }
                else {
                    try {
                        // Parses with the current culture and allows only a decimal point, so
                        // signs and exponents are rejected as format errors.
                        double d = Double.Parse(str, System.Globalization.NumberStyles.AllowDecimalPoint);
                        if(d>=0 && d<=59.9) {
                            // Stored in tenths of dBm, truncated toward zero.
                            _power[index] = (int)(d*10.0);
                            li.SubItems[subItemSelected].Text = String.Format("{0:F1}", d);
                            if(Changed!=null) Changed(this,e);
                        }
                        else MessageBox.Show("Valid power range: 0.0 dBm to 59.9 dBm", "Error");
                    }
                    catch {
                        MessageBox.Show("Number Format","Error");
                    }
                }
                editBox.Hide();
                this.Focus();
            }
            if (e.KeyChar == (char)27)
            {
                editBox.Hide();
                this.Focus();
            }
        }
       
        private void FocusOver(object sender, EventArgs e)
        {
            editBox.Hide();
        }

        /// <summary>
        /// Finds the clicked column by summing column widths from the left. With widths 25, 70 and
        /// 110, X = 50 falls between 25 and 95, so column 1 (ADC Code) is chosen. It depends on
        /// OPMouseDown having recorded X and li first.
        /// </summary>
        public void OPDoubleClick(object sender, EventArgs e)
        {
            int x1 = 0;
            int x2 = this.Columns[0].Width;

            for(int i=0; i<this.Columns.Count; i++)
            {
                // Strict comparisons mean a click exactly on a column border selects nothing.
                if(X > x1 && X < x2)
                {
                    subItemSelected = i;
                    break;
                }
                if(i+1 == this.Columns.Count) return;	// on an edge, or right of the columns
                x1 = x2;
                x2 += this.Columns[i+1].Width;
            }
            subItemText = li.SubItems[subItemSelected].Text;
            string ColumnLabel = this.Columns[subItemSelected].Text;
            
            // The row-number column is read-only, so the edit box opens only over the data
            // columns.
            if(ColumnLabel != "#")
            {
                editBox.Size = new System.Drawing.Size(x2 - x1 - 1, li.Bounds.Height);
                editBox.Location = new System.Drawing.Point(x1+1,li.Bounds.Y);
                editBox.Show();
                editBox.Text = subItemText;
                editBox.SelectAll();
                editBox.Focus();
            }
        }
        public void OPMouseDown(object sender, MouseEventArgs e)
        {	
            li = this.GetItemAt(e.X, e.Y); //Get The Row from the current position oF mouse
            X = e.X;
            Y = e.Y;
        }
        /// <summary>
        /// Returns the first row whose code or power is greater than the next row's, or -1 when
        /// both columns are non-decreasing.
        /// </summary>
        public int Consistent()
        {
            for(int i=0; i<rows-1; i++)
            {
                if(_vcode[i] > _vcode[i+1]) return i;
                if(_power[i] > _power[i+1]) return i;
            }
            return -1;
        }
        /// <summary>
        /// Copies at most rows entries from the first two columns of tbl, parsing power with the
        /// invariant culture. Rows are written one at a time, so an out-of-range value throws after
        /// the earlier rows are already updated.
        /// </summary>
        public void SwallowTable(DataTable tbl)
        {
            int max;
            if(tbl.Rows.Count > rows) max = rows;
            else max = tbl.Rows.Count;

            // Fewer than two columns skips the loop and reaches the exception below.
            if(tbl.Columns.Count>=2)
            {
                for(int i=0; i<max; i++)
                {
                    int v;
                    int p;
                    DataRow row = tbl.Rows[i];
                    int vtemp = Int32.Parse(row[0].ToString());
                    if(vtemp>=0 && vtemp<=1023) v = vtemp;
                    else throw new ApplicationException(
                        String.Format("Error in Row {0:D}", i+1) +
                        "\r\nValid voltage code range: 0 to 1023");

                    double dtemp = Double.Parse(row[1].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                    if(dtemp>=0 && dtemp<=59.9) p = (int)(dtemp*10);
                    else throw new ApplicationException(
                        String.Format("Error in Row {0:D}", i+1) +
                        "\r\nValid power range: 0.0 dBm to 59.9 dBm");
                    UpdateRow(i,v,p);
                }
                return;
            }
            throw new ApplicationException(
                "Two columns must be selected when copying from Excel");
        }
	}
}
