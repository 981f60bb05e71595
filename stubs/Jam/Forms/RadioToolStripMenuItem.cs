// Stand-in for the maker's framework, Jam.Forms.RadioToolStripMenuItem: a menu item that behaves as
// a radio button among its sibling RadioToolStripMenuItems.
using System;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A checkable menu item: checking it unchecks the other <see cref="RadioToolStripMenuItem"/>s of
	/// the same menu; a click checks it (it is not unchecked by a click).
	/// </summary>
	public class RadioToolStripMenuItem : ToolStripMenuItem
	{
		#region Construction

		/// <summary>
		/// Creates an unchecked item.
		/// </summary>
		public RadioToolStripMenuItem()
		{
		}

		/// <summary>
		/// Creates an unchecked item with <paramref name="pText"/>.
		/// </summary>
		public RadioToolStripMenuItem(string pText)
			: base(pText)
		{
		}

		#endregion

		#region Overrides

		/// <inheritdoc/>
		protected override void OnClick(EventArgs e)
		{
			if (!this.Checked)
				this.Checked = true;
			base.OnClick(e);
		}

		/// <inheritdoc/>
		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (!this.Checked || this.Owner == null)
				return;
			foreach (ToolStripItem lItem in this.Owner.Items)
			{
				if (lItem != this && lItem is RadioToolStripMenuItem lRadio && lRadio.Checked)
					lRadio.Checked = false;
			}
		}

		#endregion
	}
}
