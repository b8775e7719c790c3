/*
 * Checks the monitor's command checksum, reply parsing and calibration-table rules through the
 * public members and some private handlers. Each test builds its own objects, so no state is
 * shared between tests. The table tests feed pasted cells through the local Table helper and read
 * refusal messages through Refused.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static monitor854.Tests.Line;

namespace monitor854.Tests
{
	public class RulesTests
	{
		[Fact]
		public void CommandCrcIsCrc16Xmodem()
		{
			// Four hex digits are appended, so "123456789" gains "31C3" and an empty command is
			// just "0000".
			Assert.Equal("12345678931C3", new LineTerm().AppendCRC16("123456789"));
			Assert.Equal("0000", new LineTerm().AppendCRC16(""));
		}

		[Fact]
		public void RepliesAreParsedFieldByField()
		{
			AmplifierMonitor m = new AmplifierMonitor("@fe");
			m.parse_s1("s1 612 35 473 115 2800 1500 -1200 13 8f 1a");
			Assert.Equal(612, m.OutputPower_c);
			// The raw count is scaled as count × 5.0 / 1024, so 35 reads as about 0.171 V.
			Assert.Equal(35 * 5.0 / 1024, m.ReflectedPower_V, 6);
			// Decimal fields are fixed-point: 473 is tenths (47.3), while 115 and -1200 are
			// hundredths (1.15 and -12.0).
			Assert.Equal(47.3, m.OutputPower_dBm, 6);
			Assert.Equal(1.15, m.Vswr, 6);
			Assert.Equal(-12.0, m.Voltage3, 6);
			// The last three fields are read as hex, so "8f" gives 0x8f.
			Assert.Equal(0x13, m.DigitalInputs);
			Assert.Equal(0x8f, m.SysStatus1);
			Assert.Equal(0x1a, m.SysStatus2);

			// A reply with the wrong tag leaves s2data_valid false, and the correctly tagged reply
			// below sets it.
			m.parse_s2("s1 7 -120 3 35 41 38 100 522");
			Assert.False(m.s2data_valid);
			m.parse_s2("s2 7 -120 3 35 41 38 100 522");
			Assert.True(m.s2data_valid);
			Assert.Equal(7, m.GainControl_code);
			Assert.Equal(-12.0, m.GainControl_dB, 6);
			Assert.Equal(41, m.Temperature2);
			Assert.Equal(522, m.Dac1Code);
			Assert.Equal(522 * 5.0 / 1024, m.Dac1Volts, 6);

			m.parse_s3("s3 590 620 605 700 375 300");
			Assert.Equal(620, m.Temperature2_code);
			Assert.Equal(300, m.Voltage3_code);
		}

		[Fact]
		public void TableRepliesFillRowsAndCountDown()
		{
			AmplifierMonitor m = new AmplifierMonitor("@fd");
			// Each reply, even "error", counts table_op down by one, from 2 to 1 to 0, and the
			// second error shows it stays at 0.
			m.table_op = 2;
			m.parse_table_op("t_op 5 300 415");
			Assert.Equal(1, m.table_op);
			Assert.Equal(300, m.VoltageCodeTable[5]);
			Assert.Equal(415, m.PowerTable[5]);
			m.parse_table_op("error");
			m.parse_table_op("error");
			Assert.Equal(0, m.table_op);

			m.table_tc = 1;
			m.parse_table_tc("t_tc 3 600 250");
			Assert.Equal(0, m.table_tc);
			// In t_tc replies the second field is the compensation and the third is the
			// temperature.
			Assert.Equal(600, m.TempCompTable[3]);	// compensation
			Assert.Equal(250, m.TempCodeTable[3]);	// temperature

			// table_gc was never set, and it still reads 0 after the reply.
			m.parse_table_gc("t_gc 40 77");
			Assert.Equal(77, m.GainTable[40]);
			Assert.Equal(0, m.table_gc);
		}

		/// <summary>
		/// Splits each row on commas and adds columns as wider rows appear, so shorter rows leave
		/// their extra cells empty.
		/// </summary>
		static DataTable Table(params string[] rows)
		{
			DataTable t = new DataTable();
			foreach (string r in rows)
			{
				string[] cells = r.Split(',');
				while (t.Columns.Count < cells.Length) t.Columns.Add();
				t.Rows.Add(cells);
			}
			return t;
		}

		static string Refused(Action a)
		{
			// Assert.Throws needs exactly ApplicationException, so subclasses fail the test.
			return Assert.Throws<ApplicationException>(a).Message;
		}

		[Fact]
		public void PowerDetectorTableRules()
		{
			OP_ListView list = new OP_ListView();
			for (int i = 0; i < 32; i++) list.UpdateRow(i, 10 * i, 5 * i);
			Assert.Equal(-1, list.Consistent());
			// Row 3 is (30, 15), so a power of 10 breaks the order, and Consistent names row 3,
			// the row before the break.
			list.UpdateRow(4, 40, 10);
			Assert.Equal(3, list.Consistent());
			// The voltage code 25 now falls below 30, so the same row 3 is reported.
			list.UpdateRow(4, 25, 20);
			Assert.Equal(3, list.Consistent());

			// Power is held in tenths of a dBm, so 12.5 becomes 125, and refusal messages number
			// rows from 1.
			list.SwallowTable(Table("100,12.5", "200,59.9"));
			Assert.Equal(125, list.getpower(0));
			Assert.Equal(200, list.getvoltcode(1));
			Assert.Equal("Error in Row 2\r\nValid voltage code range: 0 to 1023", Refused(() => list.SwallowTable(Table("1,1.0", "1024,2.0"))));
			Assert.Equal("Error in Row 1\r\nValid power range: 0.0 dBm to 59.9 dBm", Refused(() => list.SwallowTable(Table("1,60.0"))));
			Assert.Equal("Two columns must be selected when copying from Excel", Refused(() => list.SwallowTable(Table("1"))));
		}

		[Fact]
		public void TemperatureCompensationTableRules()
		{
			TC_ListView list = new TC_ListView();
			for (int i = 0; i < 16; i++) list.UpdateRow(i, 10 * i, 500 - i);
			Assert.Equal(-1, list.Consistent());
			// The temperature 30 falls below row 4's 40, so row 4 is reported. Falling
			// compensation codes are accepted.
			list.UpdateRow(5, 30, 0);
			Assert.Equal(4, list.Consistent());

			// The first column is the temperature code and the second is the compensation, and the
			// third cell does not change either value.
			list.SwallowTable(Table("5,6,7"));
			Assert.Equal(5, list.gettempcode(0));
			Assert.Equal(6, list.getattncode(0));
			Assert.Equal("Error in Row 1\r\nValid compensation code range: 0 to 1023", Refused(() => list.SwallowTable(Table("1,2000"))));
			Assert.Equal("Error in Row 2\r\nValid temperature code range: 0 to 1023", Refused(() => list.SwallowTable(Table("1,2", "-1,2"))));
			Assert.Equal("Two columns must be selected when copying from Excel", Refused(() => list.SwallowTable(Table("1"))));
			// A non-numeric cell raises FormatException, not the ApplicationException used for
			// range errors.
			Assert.Throws<FormatException>(() => list.SwallowTable(Table("x,1")));
		}

		[Fact]
		public void CodeEditsOutOfRangeAreRefused()
		{
			using (Form f = new Form())
			{
				GC_ListView list = new GC_ListView();
				list.Size = new Size(225, 400);
				f.Controls.Add(list);
				// The form is shown so that the list has item bounds for the click at x = 150 to
				// hit row 2.
				f.Show();
				list.UpdateRow(2, 77);
				int changed = 0;
				list.Changed += delegate { changed++; };
				Rectangle r = list.Items[2].Bounds;
				TextBox box = Field<TextBox>(list, "editBox");
				string[] msg = new string[1];
				foreach (string entry in new string[] {"1024", "x", "300"})
				{
					Call(list, "CodeMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 150, r.Y + r.Height / 2, 0));
					Call(list, "CodeDoubleClick", EventArgs.Empty);
					Assert.True(box.Visible);
					box.Text = entry;
					// Answer's action is run after EditOver, and msg[0] then holds the text
					// checked below.
					Action ok = entry == "300" ? null : Answer("OK", msg);
					Call(list, "EditOver", new KeyPressEventArgs('\r'));
					if (ok != null) ok();
					if (entry == "1024") Assert.Equal("Valid control code range: 0 to 1023", msg[0]);
					if (entry == "x") Assert.Equal("Number Format", msg[0]);
					Assert.Equal(entry == "300" ? 300 : 77, list.getcode(2));
				}
				// Only the accepted 300 raised Changed; refused entries left 77 in place.
				Assert.Equal(1, changed);
			}
		}
	}
}
