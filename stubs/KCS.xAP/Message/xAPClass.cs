// Stand-in for the class= value of an xAP header (KCS.xAP is not served), e.g. "xAPBSC.event".
namespace KCS.xAP.Framework.Message
{
	/// <summary>
	/// The message class of an xAP header: "schema.type".
	/// </summary>
	public class xAPClass
	{
		#region Constructor

		public xAPClass(string pFullName)
		{
			FullName = (pFullName ?? string.Empty).Trim();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The whole class, e.g. "xAPBSC.event".
		/// </summary>
		public string FullName { get; private set; }

		/// <summary>
		/// The part before the first '.', e.g. "xAPBSC".
		/// </summary>
		public string Schema
		{
			get
			{
				var dot = FullName.IndexOf('.');
				return dot < 0 ? FullName : FullName.Substring(0, dot);
			}
		}

		#endregion

		public override string ToString()
		{
			return FullName;
		}
	}
}
