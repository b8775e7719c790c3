using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace monitor854.Tests
{
	// The serial line as the README starts it: the amplifier stand-in behind a pseudo-terminal
	// named COM1 in a fresh working folder, and the main window as Main creates it.
	public class Line : IDisposable
	{
		public MonitorForm form;
		public AmplifierMonitor micro { get { return form.micro; } }
		public AmplifierMonitor micros { get { return form.micros; } }
		Process socat;
		string olddir = Environment.CurrentDirectory;

		public Line(params string[] units)
		{
			string dir = Path.Combine(Path.GetTempPath(), "mon854-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string amp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "amp854.exe");
			ProcessStartInfo si = new ProcessStartInfo("socat",
				"pty,raw,echo=0,link=COM1 EXEC:\"mono " + amp + " " + String.Join(" ", units) + "\"");
			si.WorkingDirectory = dir;
			si.UseShellExecute = false;
			socat = Process.Start(si);
			Environment.CurrentDirectory = dir;
			Until(() => File.Exists("COM1"), "the pseudo-terminal");
			Application.UserAppDataRegistry.SetValue("COMPort", "COM1");
			Control.CheckForIllegalCrossThreadCalls = true;	// only the window's own thread may touch it
			form = new MonitorForm();
			form.Show();
		}

		public void Dispose()
		{
			form.Close();
			form.Dispose();
			socat.Kill();
			socat.WaitForExit();
			Environment.CurrentDirectory = olddir;
		}

		public void Online()
		{
			Until(() => Text(form, "labCom") == "ON LINE" && Text(form, "labComs") == "ON LINE"
				&& Text(form, "labAttn") != "N/A" && Text(form, "labAttns") != "N/A", "both units on line");
		}

		// pumps the window messages until done() holds, 10 s at most
		public static void Until(Func<bool> done, string what)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!done())
			{
				Assert.True(DateTime.Now < end, "timed out waiting for " + what);
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		public static T Field<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		public static string Text(object o, string name)
		{
			object c = Field<object>(o, name);
			return c is StatusBarPanel ? ((StatusBarPanel)c).Text : ((Control)c).Text;
		}

		public static void Click(object o, string name)
		{
			object c = Field<object>(o, name);
			if (c is MenuItem) ((MenuItem)c).PerformClick();
			else ((Button)c).PerformClick();
		}

		public static void Call(object o, string name, EventArgs e)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (m != null) { m.Invoke(o, new object[] {o, e}); return; }
			}
			throw new MissingMethodException(o.GetType().Name, name);
		}

		// hands the next modal window of that type (MessageBoxForm for a MessageBox) to act, within
		// its modal loop; the Action returned, called after, checks that it came and act passed
		public static Action OnModal(string name, Action<Form> act)
		{
			Exception error = null;
			bool came = false;
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 50;
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name != name || !f.Visible || f.Tag != null) continue;
					f.Tag = name;
					t.Stop();
					came = true;
					try { act(f); }
					catch (Exception e) { error = e; f.Close(); }
					return;
				}
			};
			t.Start();
			return delegate
			{
				t.Dispose();
				Assert.True(came, name + " did not open");
				if (error != null) throw new Exception(name + ": " + error.Message, error);
			};
		}

		// answers the next MessageBox with that button; its text goes into text[0]
		public static Action Answer(string button, string[] text)
		{
			return OnModal("MessageBoxForm", delegate(Form f)
			{
				if (text != null) text[0] = Field<string>(f, "msgbox_text");
				foreach (Button b in Field<Button[]>(f, "buttons"))
					if (b != null && b.Text.Replace("&", "") == button) b.PerformClick();
			});
		}
	}
}
