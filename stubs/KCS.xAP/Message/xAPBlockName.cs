// Stand-in for the name of an xAP message block (KCS.xAP is not served), e.g. "input.state.1".
namespace KCS.xAP.Framework.Message
{
	/// <summary>
	/// The name line of a block. MainName is the part before the first '.', so "input.state.1" gives "input".
	/// </summary>
	public class xAPBlockName
	{
		#region Constructor

		public xAPBlockName(string pFullName)
		{
			FullName = (pFullName ?? string.Empty).Trim();
		}

		#endregion

		#region Properties

		public string FullName { get; private set; }

		public string MainName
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
