// Stand-in for KCS.xAP.Framework.Transport.xAPListenerWithHeartbeat (KCS.xAP is not served): an xAPListener that
// also announces itself with an xAP heartbeat ("xap-hbeat", class xap-hbeat.alive) at start and then every
// interval, and ignores the messages it sent itself. Heartbeats go to a local endpoint (127.0.0.1:3639 by
// default), where an xAP hub on this machine picks them up; nothing is broadcast.
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;
using KCS.xAP.Framework.Message;

namespace KCS.xAP.Framework.Transport
{
	/// <summary>
	/// A listener that sends heartbeats for its own xAP address.
	/// </summary>
	public class xAPListenerWithHeartbeat : xAPListener
	{
		#region Fields

		private readonly Timer mTimer;
		private readonly string mUid;

		#endregion

		#region Constructor

		/// <summary>
		/// Listens on all addresses, port 3639, and sends a heartbeat for <paramref name="pSource"/> every minute.
		/// </summary>
		public xAPListenerWithHeartbeat(string pSource)
			: this(pSource, IPAddress.Any, DefaultPort, new IPEndPoint(IPAddress.Loopback, DefaultPort), TimeSpan.FromMinutes(1))
		{
		}

		public xAPListenerWithHeartbeat(string pSource, IPAddress pAddress, int pPort, IPEndPoint pHeartbeatTarget, TimeSpan pInterval)
			: base(pAddress, pPort)
		{
			Source = new xAPAddressBase(pSource);
			HeartbeatTarget = pHeartbeatTarget;
			Interval = pInterval;
			// uid: "FF" + a 4-digit device id + "00" (xAP 1.2 form).
			mUid = "FF" + ((Math.Abs(Source.VendorDeviceInstance.GetHashCode()) % 0xFFFF) + 1).ToString("X4", CultureInfo.InvariantCulture) + "00";
			mTimer = new Timer(bSendHeartbeat, null, TimeSpan.Zero, pInterval);
		}

		#endregion

		#region Properties

		/// <summary>
		/// This listener's own address.
		/// </summary>
		public xAPAddressBase Source { get; private set; }

		public IPEndPoint HeartbeatTarget { get; private set; }

		public TimeSpan Interval { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// The heartbeat text for this listener.
		/// </summary>
		public string CreateHeartbeat()
		{
			var block = new xAPMessageBlock(xAPHeaderBase.HeartbeatBlockName);
			block["v"] = "12";
			block["hop"] = "1";
			block["uid"] = mUid;
			block["class"] = "xap-hbeat.alive";
			block["source"] = Source.Value;
			block["interval"] = ((int)Interval.TotalSeconds).ToString(CultureInfo.InvariantCulture);
			block["port"] = LocalEndPoint.Port.ToString(CultureInfo.InvariantCulture);

			var text = new StringBuilder();
			block.WriteTo(text);
			return text.ToString();
		}

		/// <summary>
		/// Messages from this listener's own address are not handed on.
		/// </summary>
		protected override bool AcceptMessage(xAPMessage pMessage)
		{
			return !string.Equals(pMessage.Header.Source.VendorDeviceInstance, Source.VendorDeviceInstance, StringComparison.OrdinalIgnoreCase);
		}

		private void bSendHeartbeat(object pState)
		{
			if (IsDisposed || HeartbeatTarget == null)
				return;
			try
			{
				Send(CreateHeartbeat(), HeartbeatTarget);
			}
			catch (ObjectDisposedException)
			{
			}
			catch (System.Net.Sockets.SocketException)
			{
				// No one listening there is no fault of the listener.
			}
		}

		public override void Dispose()
		{
			mTimer.Dispose();
			base.Dispose();
		}

		#endregion
	}
}
