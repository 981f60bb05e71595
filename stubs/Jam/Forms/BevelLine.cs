// Stand-in for the maker's framework, Jam.Forms.BevelLine: a sunken separator line.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A horizontal (or, with <see cref="Vertical"/>, vertical) sunken line across the control.
	/// </summary>
	public class BevelLine : Control
	{
		#region Fields

		private bool m_vertical;

		#endregion

		#region Construction

		/// <summary>
		/// Creates a horizontal line.
		/// </summary>
		public BevelLine()
		{
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			this.TabStop = false;
			this.Size = new Size(100, 2);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Whether the line runs from top to bottom instead of from left to right.
		/// </summary>
		[DefaultValue(false)]
		public bool Vertical
		{
			get { return m_vertical; }
			set
			{
				m_vertical = value;
				this.Invalidate();
			}
		}

		#endregion

		#region Painting

		/// <inheritdoc/>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle lLine = m_vertical
				? new Rectangle((this.Width - 2) / 2, 0, 2, this.Height)
				: new Rectangle(0, (this.Height - 2) / 2, this.Width, 2);
			ControlPaint.DrawBorder3D(e.Graphics, lLine, Border3DStyle.Etched, m_vertical ? Border3DSide.Left : Border3DSide.Top);
		}

		#endregion
	}
}
