// Stand-in for KCS.xAP.Framework.Message.xAPHeaderBase (KCS.xAP is not served): the first block of an xAP
// message, "xap-header" for ordinary messages or "xap-hbeat" for heartbeats.
namespace KCS.xAP.Framework.Message
{
	/// <summary>
	/// The header block: version, hop count, uid, class, source and optional target.
	/// </summary>
	public class xAPHeaderBase
	{
		#region Constants

		public const string HeaderBlockName = "xap-header";
		public const string HeartbeatBlockName = "xap-hbeat";

		#endregion

		#region Constructor

		public xAPHeaderBase(xAPMessageBlock pBlock)
		{
			Block = pBlock;
			Class = new xAPClass(pBlock["class"]);
			Source = new xAPAddressBase(pBlock["source"]);
			Target = pBlock["target"] == null ? null : new xAPAddressBase(pBlock["target"]);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The header block as read, with every key.
		/// </summary>
		public xAPMessageBlock Block { get; private set; }

		public xAPClass Class { get; private set; }

		public xAPAddressBase Source { get; private set; }

		/// <summary>
		/// The target address, or null when the message is broadcast to all.
		/// </summary>
		public xAPAddressBase Target { get; private set; }

		public string Version
		{
			get { return Block["v"]; }
		}

		public string Uid
		{
			get { return Block["uid"]; }
		}

		/// <summary>
		/// True when the block is a heartbeat block ("xap-hbeat").
		/// </summary>
		public bool IsHeartbeatBlock
		{
			get { return string.Equals(Block.Name.FullName, HeartbeatBlockName, System.StringComparison.OrdinalIgnoreCase); }
		}

		#endregion
	}
}
