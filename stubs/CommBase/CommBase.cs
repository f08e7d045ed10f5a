// Stand-in for the JH.CommBase serial port library, which no registry serves: only the members
// that the terminal and TermForm use, written from those callers. It opens the port name as a
// device path (a serial device such as /dev/ttyUSB0, or a pseudo-terminal), sets it up with
// stty, reads on a thread of its own and writes at once or through a queue.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace JH.CommBase
{
	/// <summary>
	/// Any failure of the port other than its absence, with the cause as InnerException.
	/// </summary>
	public class CommPortException : ApplicationException
	{
		public CommPortException(string message) : base(message) { }
		public CommPortException(Exception cause) : base("Port error: " + cause.Message, cause) { }
	}

	/// <summary>
	/// Port name, speed and handshake; 8 data bits, no parity and one stop bit always.
	/// </summary>
	public class CommBaseSettings
	{
		public string port { get; set; }
		public int baudRate { get; set; }
		public CommBase.Handshake handshake { get; set; }

		public void SetStandard(string port, int baudRate, CommBase.Handshake handshake)
		{
			this.port = port;
			this.baudRate = baudRate;
			this.handshake = handshake;
		}
	}

	/// <summary>
	/// A serial port that hands each received byte to OnRxChar and calls AfterOpen and
	/// BeforeClose around the time it is open.
	/// </summary>
	public abstract class CommBase : IDisposable
	{
		public enum Handshake { none, XonXoff, CtsRts }

		private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, F_SETFL = 4;
		private const short POLLIN = 1;
		private const int TIOCMBIS = 0x5416, TIOCMBIC = 0x5417, TIOCM_DTR = 2, TIOCM_RTS = 4;

		[StructLayout(LayoutKind.Sequential)]
		private struct PollFd { public int fd; public short events; public short revents; }

		[DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
		[DllImport("libc", SetLastError = true)] private static extern int close(int fd);
		[DllImport("libc", SetLastError = true)] private static extern int fcntl(int fd, int cmd, int arg);
		[DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
		[DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
		[DllImport("libc", SetLastError = true)] private static extern int poll(PollFd[] fds, uint count, int timeout);
		[DllImport("libc", SetLastError = true)] private static extern int ioctl(int fd, UIntPtr request, ref int arg);
		[DllImport("libc")] private static extern IntPtr strerror(int errno);

		private int fd = -1;
		private volatile bool stopping;
		private Thread reader;
		private readonly Queue<byte> transmit = new Queue<byte>();
		private readonly object writing = new object();
		private int received;

		protected abstract CommBaseSettings CommSettings();
		protected virtual void AfterOpen() { }
		protected virtual void BeforeClose() { }
		protected virtual void OnRxChar(byte c) { }
		protected virtual void OnRxException(Exception e) { }

		public bool Online { get { return fd >= 0; } }

		/// <summary>Bytes queued for sending and not yet written.</summary>
		public int TransmitQueue { get { lock( transmit ) return transmit.Count; } }

		/// <summary>Bytes read from the port and not yet handed to OnRxChar.</summary>
		public int ReceiveQueue { get { return received; } }

		/// <summary>
		/// False when the port cannot be had (no such device, no access, busy); any other failure
		/// throws CommPortException.
		/// </summary>
		public bool Open()
		{
			if( Online ) return true;
			CommBaseSettings s = CommSettings();
			int handle = open(s.port, O_RDWR | O_NOCTTY | O_NONBLOCK);
			if( handle < 0 )
			{
				int errno = Marshal.GetLastWin32Error();
				// ENOENT, ENXIO, EACCES, EBUSY, ENODEV
				if( errno == 2 || errno == 6 || errno == 13 || errno == 16 || errno == 19 ) return false;
				throw new CommPortException(Error(errno));
			}
			fcntl(handle, F_SETFL, 0);

			string mode = s.baudRate + " cs8 -parenb -cstopb raw -echo clocal";
			if( s.handshake == Handshake.CtsRts ) mode += " crtscts -ixon -ixoff";
			else if( s.handshake == Handshake.XonXoff ) mode += " -crtscts ixon ixoff";
			else mode += " -crtscts -ixon -ixoff";
			try
			{
				ProcessStartInfo info = new ProcessStartInfo("stty", "-F \"" + s.port + "\" " + mode);
				info.UseShellExecute = false;
				info.RedirectStandardError = true;
				Process stty = Process.Start(info);
				string error = stty.StandardError.ReadToEnd();
				stty.WaitForExit();
				if( stty.ExitCode != 0 ) throw new CommPortException(error.Trim());
			}
			catch( Exception e )
			{
				close(handle);
				if( e is CommPortException ) throw;
				throw new CommPortException(e);
			}

			fd = handle;
			stopping = false;
			reader = new Thread(ReceiveThread);
			reader.IsBackground = true;
			reader.Start();
			AfterOpen();
			return true;
		}

		public void Close()
		{
			if( !Online ) return;
			BeforeClose();
			Flush();
			stopping = true;
			if( reader != Thread.CurrentThread ) reader.Join();
			close(fd);
			fd = -1;
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>Writes the byte ahead of any still queued.</summary>
		protected void SendImmediate(byte c)
		{
			lock( writing ) Write(c);
		}

		/// <summary>Queues the byte behind those not yet written.</summary>
		protected void Send(byte c)
		{
			lock( transmit ) transmit.Enqueue(c);
			ThreadPool.QueueUserWorkItem(delegate { Flush(); });
		}

		/// <summary>Sets the modem line named "RTS" or "DTR".</summary>
		protected void SetModemLine(string line, bool on)
		{
			int bit = line == "RTS" ? TIOCM_RTS : TIOCM_DTR;
			if( ioctl(fd, new UIntPtr((uint)(on ? TIOCMBIS : TIOCMBIC)), ref bit) < 0 )
				throw new CommPortException(Error(Marshal.GetLastWin32Error()));
		}

		private void Flush()
		{
			while( true )
			{
				lock( writing )
				{
					byte c;
					lock( transmit )
					{
						if( transmit.Count == 0 ) return;
						c = transmit.Dequeue();
					}
					Write(c);
				}
			}
		}

		/// <summary>
		/// A byte that cannot be written is dropped, as on a serial line with nobody at the other
		/// end; a lost line shows on the receiving side.
		/// </summary>
		private void Write(byte c)
		{
			if( Online ) write(fd, new byte[] { c }, new IntPtr(1));
		}

		private void ReceiveThread()
		{
			byte[] buffer = new byte[256];
			PollFd[] fds = new PollFd[1];
			try
			{
				while( !stopping )
				{
					fds[0].fd = fd;
					fds[0].events = POLLIN;
					fds[0].revents = 0;
					if( poll(fds, 1, 100) <= 0 ) continue;
					int n = (int)(long)read(fd, buffer, new IntPtr(buffer.Length));
					if( n <= 0 ) throw new CommPortException(n < 0 ? Error(Marshal.GetLastWin32Error()) : "The port was closed at the other end.");
					received = n;
					for( int i = 0; i < n; i++ )
					{
						OnRxChar(buffer[i]);
						received--;
					}
				}
			}
			catch( Exception e )
			{
				received = 0;
				OnRxException(e);
			}
		}

		private static string Error(int errno)
		{
			return Marshal.PtrToStringAnsi(strerror(errno));
		}
	}
}
