// Stand-in for LumiSoft.Net.EventArgs<T> (LumiSoft.Net is not served): event data carrying one value,
// used by IMAP_Client.Fetch to hand each response to the caller.
using System;

namespace LumiSoft.Net
{
	/// <summary>
	/// Event data that carries one value.
	/// </summary>
	public class EventArgs<T> : EventArgs
	{
		#region Constructor

		public EventArgs(T pValue)
		{
			Value = pValue;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The value the event reports.
		/// </summary>
		public T Value { get; private set; }

		#endregion
	}
}
