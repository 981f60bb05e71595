// Stand-in for KCS.xAP.Framework.Transport.xAPListener (KCS.xAP is not served): receives xAP datagrams on a UDP
// port (3639 by default), parses them and raises eventUnfilteredMessageReceived for every xAP message.
// The port is bound with SO_REUSEADDR so a local xAP hub or a second listener may share it.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using KCS.xAP.Framework.Message;

namespace KCS.xAP.Framework.Transport
{
	/// <summary>
	/// Listens for xAP messages on one UDP port until disposed.
	/// </summary>
	public class xAPListener : IDisposable
	{
		#region Constants

		/// <summary>
		/// The xAP port.
		/// </summary>
		public const int DefaultPort = 3639;

		#endregion

		#region Fields

		private readonly UdpClient mClient;
		private readonly Thread mThread;
		private volatile bool mDisposed;

		#endregion

		#region Events

		/// <summary>
		/// Raised on the receiving thread for every well-formed xAP message, heartbeats included.
		/// </summary>
		public event xAPMessageEventHandler eventUnfilteredMessageReceived;

		/// <summary>
		/// Raised when a datagram or a handler failed; the listener keeps running.
		/// </summary>
		public event EventHandler<UnhandledExceptionEventArgs> eventError;

		#endregion

		#region Constructor

		public xAPListener() : this(IPAddress.Any, DefaultPort)
		{
		}

		/// <summary>
		/// Binds the port and starts receiving at once.
		/// </summary>
		public xAPListener(IPAddress pAddress, int pPort)
		{
			mClient = new UdpClient(AddressFamily.InterNetwork);
			mClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			mClient.Client.Bind(new IPEndPoint(pAddress ?? IPAddress.Any, pPort));
			LocalEndPoint = (IPEndPoint)mClient.Client.LocalEndPoint;

			mThread = new Thread(bReceiveLoop) { IsBackground = true, Name = "xAP listener " + pPort };
			mThread.Start();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The address and port the listener is bound to.
		/// </summary>
		public IPEndPoint LocalEndPoint { get; private set; }

		public bool IsDisposed
		{
			get { return mDisposed; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Decides whether a received message is handed on; the base hands on every message.
		/// </summary>
		protected virtual bool AcceptMessage(xAPMessage pMessage)
		{
			return true;
		}

		/// <summary>
		/// Sends a message as one datagram to an endpoint.
		/// </summary>
		public void Send(string pText, IPEndPoint pTarget)
		{
			var bytes = Encoding.ASCII.GetBytes(pText);
			mClient.Send(bytes, bytes.Length, pTarget);
		}

		private void bReceiveLoop()
		{
			while (!mDisposed)
			{
				byte[] data;
				try
				{
					var remote = new IPEndPoint(IPAddress.Any, 0);
					data = mClient.Receive(ref remote);
				}
				catch (Exception ex)
				{
					if (mDisposed)
						return;
					bRaiseError(ex);
					continue;
				}

				try
				{
					var raw = new xAPRawMessage(Encoding.ASCII.GetString(data));
					var reader = new xAPMessageReader(raw);
					if (!reader.IsxAPMessage())
						continue;

					var message = reader.ReadMessage();
					if (!AcceptMessage(message))
						continue;

					var handler = eventUnfilteredMessageReceived;
					if (handler != null)
						handler(this, new xAPMessageEventArgs(message));
				}
				catch (Exception ex)
				{
					bRaiseError(ex);
				}
			}
		}

		private void bRaiseError(Exception pException)
		{
			var handler = eventError;
			if (handler != null)
				handler(this, new UnhandledExceptionEventArgs(pException, false));
		}

		/// <summary>
		/// Closes the socket and ends the receiving thread.
		/// </summary>
		public virtual void Dispose()
		{
			if (mDisposed)
				return;
			mDisposed = true;
			mClient.Close();
			if (Thread.CurrentThread != mThread)
				mThread.Join(2000);
		}

		#endregion
	}
}
