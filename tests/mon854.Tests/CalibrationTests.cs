using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static monitor854.Tests.Line;

namespace monitor854.Tests
{
	// each dialog opened from its menu item, as the program does, over the stand-in
	public class CalibrationTests
	{
		// sets the rows as an edit would, writes them, then reads them into a new dialog
		void WriteThenReadBack(Line line, string menu, string dialog, Action<Form> fill, Action clear, Action<Form> check)
		{
			// a user starts once the dialog's own first commands are answered: a late "ok" counts as a table row
			Func<bool> idle = () => line.micro.commands.Count == 0 && line.micro.s2data_valid && line.micros.s2data_valid;
			Action done = OnModal(dialog, delegate(Form view)
			{
				Until(idle, "the dialog's first commands");
				fill(view);
				Call(view, "listView1_Changed", EventArgs.Empty);
				Action yes = Answer("Yes", null);
				Click(view, "button2");
				yes();
				Until(() => Text(view, "statusBarStatus") == "Written 100%", "the table written");
				Click(view, "button3");
			});
			Click(line.form, menu);
			done();
			clear();
			done = OnModal(dialog, delegate(Form view)
			{
				Until(idle, "the dialog's first commands");
				Click(view, "button1");
				Until(() => Text(view, "statusBarStatus") == "Read 100%", "the table read");
				check(view);
				Action yes = Field<bool>(view, "tablewaschanged") ? Answer("Yes", null) : null;
				Click(view, "button3");
				if (yes != null) yes();
			});
			Click(line.form, menu);
			done();
		}

		[Fact]
		public void TemperatureCompensationTableIsWrittenAndReadBack()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				WriteThenReadBack(line, "menuItem16", "TCview",
					view => { for (int i = 0; i < 16; i++) Field<TC_ListView>(view, "listView1").UpdateRow(i, 100 + 50 * i, 700 - 20 * i); },
					() => { Array.Clear(line.micros.TempCompTable, 0, 16); Array.Clear(line.micros.TempCodeTable, 0, 16); },
					delegate(Form view)
					{
						Assert.Equal(" Temperature Compensation Calibration (Slave Unit)", view.Text);
						TC_ListView list = Field<TC_ListView>(view, "listView1");
						for (int i = 0; i < 16; i++)
						{
							Assert.Equal(100 + 50 * i, list.gettempcode(i));
							Assert.Equal(700 - 20 * i, list.getattncode(i));
						}
					});
				Until(() => Text(line.form, "labTCmodes") == "AUTO", "compensation back on");
			}
		}

		[Fact]
		public void CompensationDacIsSteppedAndInserted()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				Action done = OnModal("TCview", delegate(Form view)
				{
					Until(() => Text(line.form, "labTCmode") == "MANUAL" && line.micro.Temperature2_code == 620, "manual compensation");
					Until(() => Field<Button>(view, "butPD").Enabled, "the DAC");
					Click(view, "button1p10");
					Until(() => Text(view, "labTC") == "522 (2.55V)", "the DAC stepped");
					Assert.Equal(522, line.micro.Dac1Code);
					Field<NumericUpDown>(view, "numericUpDownRow").Value = 4;
					Click(view, "butPD");
					TC_ListView list = Field<TC_ListView>(view, "listView1");
					Assert.Equal(620, list.gettempcode(3));
					Assert.Equal(522, list.getattncode(3));
					Assert.Equal(5, Field<NumericUpDown>(view, "numericUpDownRow").Value);

					// while the compensation is automatic the DAC stays locked
					line.micro.commands.Enqueue("set tc on @fd");
					line.micro.commands.Enqueue("get s1 @fd");
					Until(() => Text(line.form, "labTCmode") == "AUTO", "automatic compensation");
					Call(view, "timer2_Tick", EventArgs.Empty);
					Assert.True(line.micro.s2data_valid);
					Assert.False(Field<NumericUpDown>(view, "numericUpDownP").Enabled);
					Click(view, "button3");
				});
				Click(line.form, "menuItem15");
				done();
				Until(() => Text(line.form, "labTCmode") == "AUTO", "compensation back on");
			}
		}

		[Fact]
		public void PowerDetectorTableIsWrittenReadBackCopiedAndPasted()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				WriteThenReadBack(line, "menuItem13", "OutputPowerView",
					view => { for (int i = 0; i < 32; i++) Field<OP_ListView>(view, "oplist").UpdateRow(i, 20 * i + 3, 10 * i + 5); },
					() => { Array.Clear(line.micro.VoltageCodeTable, 0, 32); Array.Clear(line.micro.PowerTable, 0, 32); },
					delegate(Form view)
					{
						Assert.Equal(" Power Detector Calibration (Master Unit)", view.Text);
						OP_ListView list = Field<OP_ListView>(view, "oplist");
						for (int i = 0; i < 32; i++)
						{
							Assert.Equal(20 * i + 3, list.getvoltcode(i));
							Assert.Equal(10 * i + 5, list.getpower(i));
						}
						CultureInfo culture = Thread.CurrentThread.CurrentCulture;
						Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");	// a decimal comma
						try
						{
							Click(view, "butCopy");
							list.UpdateRow(7, 0, 0);
							Click(view, "butPaste");
						}
						finally { Thread.CurrentThread.CurrentCulture = culture; }
						Assert.Equal(143, list.getvoltcode(7));
						Assert.Equal(75, line.micro.PowerTable[7]);

						// a double-click on a column's edge or right of the columns edits nothing
						int y = list.Items[2].Bounds.Y + 2;
						foreach (int x in new int[] {25, 215})
						{
							list.OPMouseDown(list, new MouseEventArgs(MouseButtons.Left, 2, x, y, 0));
							list.OPDoubleClick(list, EventArgs.Empty);
							Assert.False(Field<TextBox>(list, "editBox").Visible);
						}
					});
			}
		}

		[Fact]
		public void GainControlTableIsWrittenAndReadBack()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				WriteThenReadBack(line, "menuItem18", "GainControlView",
					view => { for (int i = 0; i < 41; i++) Field<GC_ListView>(view, "gclist").UpdateRow(i, 1000 - 7 * i); },
					() => Array.Clear(line.micros.GainTable, 0, 41),
					delegate(Form view)
					{
						Assert.Equal(" Gain Control Calibration (Slave Unit)", view.Text);
						for (int i = 0; i < 41; i++)
							Assert.Equal(1000 - 7 * i, Field<GC_ListView>(view, "gclist").getcode(i));
					});
			}
		}
	}
}
