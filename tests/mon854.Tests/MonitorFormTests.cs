using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static monitor854.Tests.Line;

namespace monitor854.Tests
{
	public class MonitorFormTests
	{
		[Fact]
		public void BothUnitsAreWatched()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				Until(() => Text(line.form, "groupBox2").Contains("854A-01"), "the versions");
				Assert.Equal("Master Unit: p/n 854A-01 revC", Text(line.form, "groupBox1"));
				Assert.Equal(47.3, line.micro.OutputPower_dBm, 3);
				Assert.Equal(1.15, line.micros.Vswr, 3);
				Assert.Equal(41, line.micros.Temperature2);
				Assert.Equal("47.3 dBm", Text(line.form, "labOutputPowers"));
				Assert.Equal("-12.0 V", Text(line.form, "labVolt3"));
				Assert.Equal("ACTIVE", Text(line.form, "labStatus"));
				Assert.Equal("AUTO", Text(line.form, "labTCmodes"));
				Assert.Equal("512", Text(line.form, "labTC"));
				Assert.Equal(" Connected", Text(line.form, "statusPanelComm"));

				// a version reply short of its revision, or of its part number, stops nothing
				MethodInfo ver = typeof(MonitorForm).GetMethod("process_ver", BindingFlags.Instance | BindingFlags.NonPublic);
				ver.Invoke(line.form, new object[] {"ver 854B-02 r2 @fd"});
				Assert.Equal("Master Unit: p/n 854B-02 ", Text(line.form, "groupBox1"));
				ver.Invoke(line.form, new object[] {"ver @fd"});
				Assert.Equal("Master Unit: p/n 854B-02 ", Text(line.form, "groupBox1"));
			}
		}

		[Fact]
		public void SilentUnitShowsNoResponse()
		{
			using (Line line = new Line("@fd"))
			{
				Until(() => Text(line.form, "labComs") == "NO RESPONSE" && Text(line.form, "labCom") == "ON LINE", "the slave's silence");
				Assert.Equal("N/A", Text(line.form, "labEnas"));
				Assert.False(Field<Button>(line.form, "butMuteSlave").Enabled);
				Assert.False(line.micros.connected);
			}
		}

		[Fact]
		public void SelectPortKeepsItAndShowsAPortThatFails()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				Click(line.form, "menuItem5");
				Assert.Equal("COM2", Application.UserAppDataRegistry.GetValue("COMPort"));
				Assert.Equal(" COM2", Text(line.form, "statusPanelPort"));
				Until(() => Text(line.form, "statusPanelComm") == " Communication Error: COM2: No such file or directory", "the port's error");
				Until(() => Text(line.form, "labCom") == "N/A", "the master cleared");
				Assert.True(Field<MenuItem>(line.form, "menuItem5").Checked);

				Click(line.form, "menuItem4");
				Assert.Equal("COM1", Application.UserAppDataRegistry.GetValue("COMPort"));
				Assert.False(Field<MenuItem>(line.form, "menuItem5").Checked);
				line.Online();
			}
		}

		[Fact]
		public void EachUnitIsDisabledAndEnabled()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				Click(line.form, "butMuteSlave");
				Until(() => Text(line.form, "labEnas") == "DISABLED", "the slave disabled");
				Assert.Equal("MUTED\r\nNOT READY", Text(line.form, "labStatuss"));
				Assert.Equal("ENABLE", Text(line.form, "butMuteSlave"));
				Assert.Equal("ENABLED", Text(line.form, "labEna"));

				Click(line.form, "butMute");
				Until(() => Text(line.form, "labEna") == "DISABLED", "the master disabled");
				Click(line.form, "butMute");
				Until(() => Text(line.form, "labEna") == "ENABLED", "the master enabled");
				Assert.Equal("ACTIVE", Text(line.form, "labStatus"));
				Click(line.form, "butMuteSlave");
				Until(() => Text(line.form, "labEnas") == "ENABLED", "the slave enabled");
			}
		}

		[Fact]
		public void SetButtonSetsThatUnitsAttenuator()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				Action done = OnModal("SetAttn", delegate(Form f)
				{
					Assert.Equal(" Set Attenuator (Slave Unit)", f.Text);
					Field<NumericUpDown>(f, "numericUpDown1").Value = 12;
					Click(f, "button1");
				});
				Click(line.form, "butAttns");
				done();
				Until(() => Text(line.form, "labAttns") == "12.0 dB", "the slave's attenuator");
				Assert.Equal(12, line.micros.NewGainControl_dB);
				Assert.Equal("0.0 dB", Text(line.form, "labAttn"));

				done = OnModal("SetAttn", delegate(Form f)
				{
					Assert.Equal(12, Field<NumericUpDown>(f, "numericUpDown1").Value);
					Field<NumericUpDown>(f, "numericUpDown1").Value = 3;
					Click(f, "button2");
				});
				Click(line.form, "butAttns");
				done();
				Assert.Equal(0, line.micro.commands.Count);
			}
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				string text = null;
				Action done = OnModal("About", delegate(Form f)
				{
					text = Text(f, "label2");
					Click(f, "button1");
				});
				Click(line.form, "menuItem11");
				done();
				Assert.Equal("Version " + typeof(About).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, text);
			}
		}

		[Fact]
		public void QuitEndsTheProgram()
		{
			using (Line line = new Line("@fd", "@fe"))
			{
				line.Online();
				Thread comm = Field<Thread>(line.form, "CommThread");
				Action done = OnModal("MonitorForm", f => Click(f, "menuItem3"));
				Application.Run(line.form);
				done();
				Assert.Null(Field<Thread>(line.form, "CommThread"));
				Assert.True(comm.Join(5000));
			}
		}
	}
}
