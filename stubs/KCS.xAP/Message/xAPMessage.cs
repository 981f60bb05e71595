// Stand-in for KCS.xAP.Framework.Message.xAPMessage (KCS.xAP is not served): a parsed xAP message, its header
// and the blocks of its body.
using System;
using System.Collections.Generic;

namespace KCS.xAP.Framework.Message
{
	/// <summary>
	/// A parsed xAP message. Read one with <see cref="xAPMessageReader"/>.
	/// </summary>
	public class xAPMessage
	{
		#region Constructor

		public xAPMessage(xAPRawMessage pRaw, xAPHeaderBase pHeader, IList<xAPMessageBlock> pBody)
		{
			Raw = pRaw;
			Header = pHeader;
			Body = pBody ?? new List<xAPMessageBlock>();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The text the message was read from.
		/// </summary>
		public xAPRawMessage Raw { get; private set; }

		public xAPHeaderBase Header { get; private set; }

		/// <summary>
		/// The blocks after the header, in message order.
		/// </summary>
		public IList<xAPMessageBlock> Body { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// True for a heartbeat: a header block named "xap-hbeat", or a class of the "xap-hbeat" schema.
		/// </summary>
		public bool IsHeartbeat()
		{
			if (Header == null)
				return false;

			return Header.IsHeartbeatBlock
			       || Header.Class.FullName.StartsWith(xAPHeaderBase.HeartbeatBlockName + ".", StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		public override string ToString()
		{
			return Raw.Text;
		}
	}
}
