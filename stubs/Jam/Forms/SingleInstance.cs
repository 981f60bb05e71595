// Stand-in for the maker's framework, Jam.Forms.SingleInstance: detects the first instance of a
// program and lets later instances hand it their arguments. The first instance listens on a
// loopback TCP port derived from the program and user names, so it works on Windows and Mono.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Jam.Forms
{
	/// <summary>
	/// One instance per program and user. <see cref="Init"/> returns true in the first instance,
	/// which then receives <see cref="ShowRequested"/> and <see cref="MessageReceived"/> from later
	/// instances that call <see cref="ShowFirstInstance"/> and <see cref="SendMessage"/>.
	/// </summary>
	public static class SingleInstance
	{
		#region Constants

		private const string cShowCommand = "SHOW";
		private const string cMessageCommand = "MSG ";
		private const int cFirstPort = 49152;
		private const int cPortCount = 16000;

		#endregion

		#region Fields

		private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(SingleInstance));
		private static TcpListener s_listener;

		#endregion

		#region Events

		/// <summary>
		/// Raised (on a background thread) in the first instance when a later one asks it to show itself.
		/// </summary>
		public static event EventHandler ShowRequested;

		/// <summary>
		/// Raised (on a background thread) in the first instance with the text a later one sent.
		/// </summary>
		public static event EventHandler<EventArgs<string>> MessageReceived;

		#endregion

		#region Methods

		/// <summary>
		/// Returns true if this is the first instance (it then starts listening), false if another
		/// instance of the program already runs for this user.
		/// </summary>
		public static bool Init()
		{
			if (s_listener != null)
				return true;
			try
			{
				TcpListener lListener = new TcpListener(IPAddress.Loopback, GetPort());
				lListener.ExclusiveAddressUse = true;
				lListener.Start();
				s_listener = lListener;
			}
			catch (SocketException)
			{
				return false;
			}
			Thread lThread = new Thread(Listen) { IsBackground = true, Name = "SingleInstance" };
			lThread.Start();
			return true;
		}

		/// <summary>
		/// Asks the first instance to show its main window.
		/// </summary>
		public static void ShowFirstInstance()
		{
			Send(cShowCommand);
		}

		/// <summary>
		/// Hands <paramref name="pMessage"/> (e.g. the command line) to the first instance.
		/// </summary>
		public static void SendMessage(string pMessage)
		{
			Send(cMessageCommand + (pMessage ?? string.Empty));
		}

		private static void Send(string pLine)
		{
			try
			{
				using (TcpClient lClient = new TcpClient())
				{
					lClient.Connect(IPAddress.Loopback, GetPort());
					using (StreamWriter lWriter = new StreamWriter(lClient.GetStream(), Encoding.UTF8))
						lWriter.WriteLine(pLine.Replace("\r", " ").Replace("\n", " "));
				}
			}
			catch (SocketException lException)
			{
				s_log.Warn("The first instance could not be reached.", lException);
			}
		}

		private static void Listen()
		{
			while (true)
			{
				try
				{
					using (TcpClient lClient = s_listener.AcceptTcpClient())
					using (StreamReader lReader = new StreamReader(lClient.GetStream(), Encoding.UTF8))
					{
						string lLine = lReader.ReadLine();
						if (lLine == cShowCommand)
							ShowRequested?.Invoke(null, EventArgs.Empty);
						else if (lLine != null && lLine.StartsWith(cMessageCommand, StringComparison.Ordinal))
							MessageReceived?.Invoke(null, new EventArgs<string>(lLine.Substring(cMessageCommand.Length)));
					}
				}
				catch (Exception lException)
				{
					s_log.Warn("A message from another instance could not be read.", lException);
				}
			}
		}

		/// <summary>
		/// The port of this program and user: a stable hash of both names into the dynamic port range.
		/// </summary>
		private static int GetPort()
		{
			Assembly lAssembly = Assembly.GetEntryAssembly() ?? typeof(SingleInstance).Assembly;
			string lKey = lAssembly.GetName().Name + "|" + Environment.UserDomainName + "\\" + Environment.UserName;
			uint lHash = 2166136261;
			foreach (char lChar in lKey.ToLowerInvariant())
				lHash = (lHash ^ lChar) * 16777619;
			return cFirstPort + (int)(lHash % cPortCount);
		}

		#endregion
	}
}
