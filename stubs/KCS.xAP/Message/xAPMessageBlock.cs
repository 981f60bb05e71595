// Stand-in for KCS.xAP.Framework.Message.xAPMessageBlock (KCS.xAP is not served): one block of an xAP message,
// "name { key=value ... }". Keys are compared without regard to case, as the xAP specification says.
using System;
using System.Collections.Generic;
using System.Text;

namespace KCS.xAP.Framework.Message
{
	/// <summary>
	/// One named block of key/value pairs, in the order they were written.
	/// </summary>
	public class xAPMessageBlock
	{
		#region Fields

		private readonly List<string> mKeys = new List<string>();
		private readonly Dictionary<string, string> mValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region Constructor

		public xAPMessageBlock(string pName)
		{
			Name = new xAPBlockName(pName);
		}

		#endregion

		#region Properties

		public xAPBlockName Name { get; private set; }

		/// <summary>
		/// The keys in the order they were written.
		/// </summary>
		public IList<string> Keys
		{
			get { return mKeys.AsReadOnly(); }
		}

		/// <summary>
		/// The value of a key, or null when the block has no such key.
		/// </summary>
		public string this[string pKey]
		{
			get
			{
				string value;
				return pKey != null && mValues.TryGetValue(pKey, out value) ? value : null;
			}
			set
			{
				if (!mValues.ContainsKey(pKey))
					mKeys.Add(pKey);
				mValues[pKey] = value;
			}
		}

		#endregion

		#region Methods

		public bool ContainsKey(string pKey)
		{
			return mValues.ContainsKey(pKey);
		}

		/// <summary>
		/// Writes the block in xAP text form (LF line ends).
		/// </summary>
		public void WriteTo(StringBuilder pBuilder)
		{
			pBuilder.Append(Name.FullName).Append('\n').Append("{\n");
			foreach (var key in mKeys)
				pBuilder.Append(key).Append('=').Append(mValues[key]).Append('\n');
			pBuilder.Append("}\n");
		}

		#endregion
	}
}
