// Replacement of the JH.CommBase serial library, which cannot be had here.
// Only the members that the monitor calls; it opens the port as a device path
// through libc (Mono's SerialPort cannot open a pseudo-terminal), raw, 8N1.
using System;
using System.Runtime.InteropServices;
using System.Text;
//------------------------------------------------
namespace JH.CommBase
{
	public class CommPortException : ApplicationException
	{
		public CommPortException(string desc) : base(desc) {}
	}
//------------------------------------------------
	public abstract class CommBase
	{
		public enum Handshake { none }
		public enum ASCII : byte { CR = 0x0D }

		public class CommBaseSettings
		{
			public string port = "COM1:";
			public int baudRate = 9600;
			/// <summary>
			/// In this stub the Handshake argument is ignored and none is its only value; the
			/// library's SetStandard also sets the flow-control fields from it.
			/// </summary>
			public void SetStandard(string Port, int Baud, Handshake Hs)	// no handshake is the only kind used
			{
				port = Port;
				baudRate = Baud;
			}
		}

		private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
		private const uint CSTOPB = 0x40, CREAD = 0x80, CLOCAL = 0x800;
		protected int fd = -1;

		[DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
		[DllImport("libc")] static extern int close(int fd);
		[DllImport("libc", SetLastError = true)] protected static extern int read(int fd, byte[] buf, IntPtr count);
		[DllImport("libc", SetLastError = true)] static extern int write(int fd, byte[] buf, IntPtr count);
		[DllImport("libc", SetLastError = true)] protected static extern int poll(int[] fds, uint nfds, int timeout);
		[DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
		[DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int when, byte[] termios);
		[DllImport("libc")] static extern void cfmakeraw(byte[] termios);
		[DllImport("libc", SetLastError = true)] static extern int cfsetspeed(byte[] termios, uint speed);
		[DllImport("libc")] static extern IntPtr strerror(int errnum);

		protected virtual CommBaseSettings CommSettings()
		{
			return new CommBaseSettings();
		}
//------------------------------------------------
		protected static CommPortException Failure(string what)
		{
			return new CommPortException(what + ": " + Marshal.PtrToStringAnsi(strerror(Marshal.GetLastWin32Error())));
		}
//------------------------------------------------
		public bool Open()
		{
			Close();	// the settings may name another port now
			CommBaseSettings cs = CommSettings();
			string path = cs.port.TrimEnd(':');
			fd = open(path, O_RDWR | O_NOCTTY | O_NONBLOCK);
			if (fd < 0) throw Failure(path);
			byte[] tio = new byte[256];	// struct termios, filled and read by libc alone
			if (tcgetattr(fd, tio) != 0 || cfsetspeed(tio, Speed(cs.baudRate)) != 0)
			{
				CommPortException e = Failure(path);
				Close();
				throw e;
			}
			cfmakeraw(tio);	// 8 data bits, no parity
			uint cflag = BitConverter.ToUInt32(tio, 8);
			cflag = (cflag & ~CSTOPB) | CREAD | CLOCAL;	// one stop bit
			BitConverter.GetBytes(cflag).CopyTo(tio, 8);
			if (tcsetattr(fd, 0, tio) != 0)
			{
				CommPortException e = Failure(path);
				Close();
				throw e;
			}
			return true;
		}
//------------------------------------------------
		private static uint Speed(int baud)
		{
			switch (baud)
			{
				case 1200: return 9;
				case 2400: return 11;
				case 4800: return 12;
				case 9600: return 13;
				case 19200: return 14;
				case 38400: return 15;
				case 57600: return 0x1001;
				case 115200: return 0x1002;
			}
			throw new CommPortException("Unsupported baud rate " + baud);
		}
//------------------------------------------------
		public void Close()
		{
			if (fd >= 0) close(fd);
			fd = -1;
		}
//------------------------------------------------
		protected void Send(string s)
		{
			if (fd < 0) throw new CommPortException("Port not open");
			byte[] b = Encoding.ASCII.GetBytes(s);
			if (write(fd, b, (IntPtr)b.Length) != b.Length) throw Failure("Write");
		}
	}
//------------------------------------------------
	public class CommLine : CommBase
	{
		public class CommLineSettings : CommBaseSettings
		{
			public ASCII rxTerminator = ASCII.CR;
		}

		/// <summary>
		/// Fixed at 500 ms here, whereas the library's CommLine takes its transact timeout from
		/// CommLineSettings.
		/// </summary>
		private const int timeout = 500;	// ms for a whole reply
		private ASCII rxTerm = ASCII.CR;

		protected void Setup(CommLineSettings s)
		{
			rxTerm = s.rxTerminator;
		}
//------------------------------------------------
		protected string Transact(string s)
		{
			Send(s);
			StringBuilder line = new StringBuilder();
			byte[] b = new byte[1];
			int[] pfd = {fd, 1};	// struct pollfd: fd, events = POLLIN, revents
			DateTime end = DateTime.Now.AddMilliseconds(timeout);
			while (true)
			{
				int left = (int)(end - DateTime.Now).TotalMilliseconds;
				if (left <= 0 || poll(pfd, 1, left) == 0) throw new CommPortException("No Response");
				int n = read(fd, b, (IntPtr)1);
				if (n < 0 && Marshal.GetLastWin32Error() != 11) throw Failure("Read");	// 11: EAGAIN
				if (n <= 0) continue;
				if (b[0] == (byte)rxTerm) return line.ToString();
				line.Append((char)b[0]);
			}
		}
	}
}
