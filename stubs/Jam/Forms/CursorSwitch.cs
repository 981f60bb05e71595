// Stand-in for the maker's framework, Jam.Forms.CursorSwitch: shows the wait cursor for the
// lifetime of a using block.
using System;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// Switches the application to the wait cursor when created and back when disposed; nested
	/// switches restore what the outer one set.
	/// </summary>
	public sealed class CursorSwitch : IDisposable
	{
		#region Fields

		private readonly Cursor m_previousCursor;
		private readonly bool m_previousUseWaitCursor;
		private bool m_disposed;

		#endregion

		#region Construction

		/// <summary>
		/// Shows the wait cursor.
		/// </summary>
		public CursorSwitch()
			: this(Cursors.WaitCursor)
		{
		}

		/// <summary>
		/// Shows <paramref name="pCursor"/>.
		/// </summary>
		public CursorSwitch(Cursor pCursor)
		{
			m_previousCursor = Cursor.Current;
			m_previousUseWaitCursor = Application.UseWaitCursor;
			if (pCursor == Cursors.WaitCursor)
				Application.UseWaitCursor = true;
			Cursor.Current = pCursor;
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Restores the cursor shown before this switch.
		/// </summary>
		public void Dispose()
		{
			if (m_disposed)
				return;
			m_disposed = true;
			Application.UseWaitCursor = m_previousUseWaitCursor;
			Cursor.Current = m_previousCursor ?? Cursors.Default;
		}

		#endregion
	}
}
