// Stand-in for KCS.xAP.Framework.Message.xAPMessageReader (KCS.xAP is not served): parses the xAP v1.2 text form
//   name
//   {
//   key=value
//   }
// repeated per block; the first block is the header ("xap-header" or "xap-hbeat") with class= and source=.
// Keys may also be written key!hexvalue (binary values); they are kept as written after the '!'.
using System;
using System.Collections.Generic;

namespace KCS.xAP.Framework.Message
{
	/// <summary>
	/// Reads one xAP message from its raw text.
	/// </summary>
	public class xAPMessageReader
	{
		#region Fields

		private readonly xAPRawMessage mRaw;
		private List<xAPMessageBlock> mBlocks;
		private bool mParsed;

		#endregion

		#region Constructor

		public xAPMessageReader(xAPRawMessage pRaw)
		{
			mRaw = pRaw ?? throw new ArgumentNullException(nameof(pRaw));
		}

		#endregion

		#region Methods

		/// <summary>
		/// True when the text is well formed and its first block is an xAP header with a class and a source.
		/// </summary>
		public bool IsxAPMessage()
		{
			var blocks = bParse();
			if (blocks == null || blocks.Count == 0)
				return false;

			var header = blocks[0];
			var name = header.Name.FullName;
			if (!name.Equals(xAPHeaderBase.HeaderBlockName, StringComparison.OrdinalIgnoreCase)
			    && !name.Equals(xAPHeaderBase.HeartbeatBlockName, StringComparison.OrdinalIgnoreCase))
				return false;

			return !string.IsNullOrEmpty(header["class"]) && !string.IsNullOrEmpty(header["source"]);
		}

		/// <summary>
		/// The parsed message; throws FormatException when the text is no xAP message.
		/// </summary>
		public xAPMessage ReadMessage()
		{
			if (!IsxAPMessage())
				throw new FormatException("The text is not an xAP message.");

			var blocks = bParse();
			return new xAPMessage(mRaw, new xAPHeaderBase(blocks[0]), blocks.GetRange(1, blocks.Count - 1));
		}

		/// <summary>
		/// Splits the text into blocks; null when it is not well formed.
		/// </summary>
		private List<xAPMessageBlock> bParse()
		{
			if (mParsed)
				return mBlocks;
			mParsed = true;

			var blocks = new List<xAPMessageBlock>();
			xAPMessageBlock current = null;
			string pendingName = null;

			foreach (var rawLine in mRaw.Text.Split('\n'))
			{
				var line = rawLine.Trim('\r', ' ', '\t', '\0');
				if (line.Length == 0)
					continue;

				if (current == null)
				{
					if (line == "{")
					{
						if (pendingName == null)
							return null;
						current = new xAPMessageBlock(pendingName);
						pendingName = null;
					}
					else if (line == "}" || pendingName != null)
						return null;
					else
						pendingName = line;
					continue;
				}

				if (line == "}")
				{
					blocks.Add(current);
					current = null;
					continue;
				}

				var separator = line.IndexOfAny(new[] { '=', '!' });
				if (separator <= 0)
					return null;

				current[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
			}

			if (current != null || pendingName != null)
				return null;

			mBlocks = blocks;
			return mBlocks;
		}

		#endregion
	}
}
