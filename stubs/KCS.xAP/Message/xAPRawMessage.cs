// Stand-in for KCS.xAP.Framework.Message.xAPRawMessage (KCS.xAP is not served): the text of one xAP datagram.
namespace KCS.xAP.Framework.Message
{
	/// <summary>
	/// The unparsed text of one xAP message, as received or as stored.
	/// </summary>
	public class xAPRawMessage
	{
		#region Constructor

		public xAPRawMessage(string pText)
		{
			Text = pText ?? string.Empty;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The message text (blocks of "name { key=value ... }").
		/// </summary>
		public string Text { get; private set; }

		#endregion

		public override string ToString()
		{
			return Text;
		}
	}
}
