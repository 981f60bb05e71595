// Stand-in for KCS.xAP.Framework.Transport.xAPMessageEventArgs (KCS.xAP is not served): the message a listener received.
using System;
using KCS.xAP.Framework.Message;

namespace KCS.xAP.Framework.Transport
{
	/// <summary>
	/// Event data carrying one received xAP message.
	/// </summary>
	public class xAPMessageEventArgs : EventArgs
	{
		#region Constructor

		public xAPMessageEventArgs(xAPMessage pMessage)
		{
			Message = pMessage;
		}

		#endregion

		#region Properties

		public xAPMessage Message { get; private set; }

		#endregion
	}

	/// <summary>
	/// Handler of a received xAP message.
	/// </summary>
	public delegate void xAPMessageEventHandler(object pSender, xAPMessageEventArgs pArgs);
}
