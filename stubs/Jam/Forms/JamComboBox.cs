// Stand-in for the maker's framework, Jam.Forms.JamComboBox: the framework's combo box, which can
// widen its drop-down list to the widest item.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A combo box whose drop-down list is widened to fit the widest item when
	/// <see cref="DropDownWidthAutoAdjust"/> is set.
	/// </summary>
	public class JamComboBox : ComboBox
	{
		#region Properties

		/// <summary>
		/// Whether the drop-down list is widened to the widest item each time it opens.
		/// </summary>
		[DefaultValue(true)]
		public bool DropDownWidthAutoAdjust { get; set; } = true;

		#endregion

		#region Overrides

		/// <inheritdoc/>
		protected override void OnDropDown(EventArgs e)
		{
			if (this.DropDownWidthAutoAdjust && this.Items.Count > 0)
			{
				int lWidth = this.Width;
				using (Graphics lGraphics = this.CreateGraphics())
				{
					foreach (object lItem in this.Items)
					{
						int lItemWidth = (int)Math.Ceiling(lGraphics.MeasureString(this.GetItemText(lItem), this.Font).Width) + SystemInformation.VerticalScrollBarWidth + 4;
						lWidth = Math.Max(lWidth, lItemWidth);
					}
				}
				this.DropDownWidth = lWidth;
			}
			base.OnDropDown(e);
		}

		#endregion
	}
}
