// Stand-in for the maker's framework, Jam.Forms.ExtendedPanel: a panel with a caption bar (gradient,
// text, collapse arrow) and a border with shaped corners; clicking the arrow collapses the panel to
// its caption and expands it again.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A captioned panel. The caption shows <see cref="Control.Text"/> on a gradient from
	/// <see cref="CaptionColorOne"/> to <see cref="CaptionColorTwo"/>; the arrow at its right
	/// collapses the panel to the caption and back.
	/// </summary>
	public class ExtendedPanel : Panel
	{
		#region Fields

		private int m_captionSize = 20;
		private Font m_captionFont;
		private CornerStyle m_cornerStyle = CornerStyle.Round;
		private int m_cornerSquare = 8;
		private bool m_collapsed;
		private bool m_arrowHovered;
		private int m_expandedHeight;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an expanded panel.
		/// </summary>
		public ExtendedPanel()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			this.UpdatePadding();
		}

		#endregion

		#region Properties

		/// <summary>The first (left) colour of the caption gradient.</summary>
		public Color CaptionColorOne { get; set; } = Color.White;

		/// <summary>The second (right) colour of the caption gradient.</summary>
		public Color CaptionColorTwo { get; set; } = SystemColors.InactiveCaption;

		/// <summary>The colour of the caption text.</summary>
		public Color CaptionTextColor { get; set; } = Color.Black;

		/// <summary>The colour of the collapse arrow.</summary>
		public Color DirectionCtrlColor { get; set; } = Color.DarkGray;

		/// <summary>The colour of the collapse arrow under the mouse.</summary>
		public Color DirectionCtrlHoverColor { get; set; } = Color.Orange;

		/// <summary>The colour of the outer border.</summary>
		public Color BorderColor { get; set; } = Color.Gray;

		/// <summary>The colour of the line between caption and content.</summary>
		public Color PufferPaintBorderColor { get; set; } = Color.Gray;

		/// <summary>The font of the caption text; null uses the panel's font.</summary>
		public Font CaptionFont
		{
			get { return m_captionFont ?? this.Font; }
			set
			{
				m_captionFont = value;
				this.Invalidate();
			}
		}

		/// <summary>The height of the caption bar in pixels.</summary>
		[DefaultValue(20)]
		public int CaptionSize
		{
			get { return m_captionSize; }
			set
			{
				m_captionSize = Math.Max(0, value);
				this.UpdatePadding();
				this.Invalidate();
			}
		}

		/// <summary>How the corners are drawn.</summary>
		[DefaultValue(CornerStyle.Round)]
		public CornerStyle BufferPaintCornerStyle
		{
			get { return m_cornerStyle; }
			set
			{
				m_cornerStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>The size of the corners (radius of an arc, length of a cut) in pixels.</summary>
		[DefaultValue(8)]
		public int CornerSquare
		{
			get { return m_cornerSquare; }
			set
			{
				m_cornerSquare = Math.Max(0, value);
				this.Invalidate();
			}
		}

		/// <summary>A path kept for the designer; the outline is computed from the corner settings.</summary>
		[Browsable(false)]
		public GraphicsPath GraphicPath { get; set; }

		/// <summary>A path kept for the designer; the outline is computed from the corner settings.</summary>
		[Browsable(false)]
		public GraphicsPath RegionPath { get; set; }

		/// <summary>
		/// Whether the panel is collapsed to its caption.
		/// </summary>
		[DefaultValue(false)]
		public bool Collapsed
		{
			get { return m_collapsed; }
			set
			{
				if (m_collapsed == value)
					return;
				m_collapsed = value;
				if (value)
				{
					m_expandedHeight = this.Height;
					this.Height = m_captionSize + 2;
				}
				else if (m_expandedHeight > 0)
				{
					this.Height = m_expandedHeight;
				}
				this.Invalidate();
			}
		}

		/// <summary>The caption text (same as <see cref="Text"/>).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string CaptionText
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		/// <summary>The caption text.</summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Localizable(true)]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				this.Invalidate();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Expands a collapsed panel to its former height.
		/// </summary>
		public void Expand()
		{
			this.Collapsed = false;
		}

		#endregion

		#region Painting

		/// <inheritdoc/>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics lGraphics = e.Graphics;
			lGraphics.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle lBounds = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
			if (lBounds.Width <= 0 || lBounds.Height <= 0)
				return;
			using (GraphicsPath lOutline = this.CreateOutline(lBounds))
			{
				if (m_captionSize > 0)
				{
					Rectangle lCaption = new Rectangle(0, 0, this.Width, Math.Min(m_captionSize, this.Height));
					Region lClip = lGraphics.Clip;
					lGraphics.SetClip(lOutline);
					lGraphics.IntersectClip(lCaption);
					using (LinearGradientBrush lBrush = new LinearGradientBrush(lCaption, this.CaptionColorOne, this.CaptionColorTwo, LinearGradientMode.Horizontal))
						lGraphics.FillRectangle(lBrush, lCaption);
					lGraphics.Clip = lClip;
					using (Pen lPen = new Pen(this.PufferPaintBorderColor))
						lGraphics.DrawLine(lPen, 0, lCaption.Bottom - 1, this.Width, lCaption.Bottom - 1);
					Rectangle lTextBounds = new Rectangle(6, 0, Math.Max(0, this.Width - m_captionSize - 8), lCaption.Height);
					TextRenderer.DrawText(lGraphics, this.Text, this.CaptionFont, lTextBounds, this.CaptionTextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
					this.DrawArrow(lGraphics);
				}
				using (Pen lPen = new Pen(this.BorderColor))
					lGraphics.DrawPath(lPen, lOutline);
			}
		}

		private GraphicsPath CreateOutline(Rectangle pBounds)
		{
			GraphicsPath lPath = new GraphicsPath();
			int lSize = Math.Min(m_cornerSquare, Math.Min(pBounds.Width, pBounds.Height) / 2);
			if (m_cornerStyle == CornerStyle.Soft)
				lSize /= 2;
			if (lSize <= 0 || m_cornerStyle == CornerStyle.Sharp)
			{
				lPath.AddRectangle(pBounds);
				return lPath;
			}
			int lLeft = pBounds.Left, lTop = pBounds.Top, lRight = pBounds.Right, lBottom = pBounds.Bottom;
			if (m_cornerStyle == CornerStyle.Cut)
			{
				lPath.AddPolygon(new[]
				{
					new Point(lLeft + lSize, lTop), new Point(lRight - lSize, lTop), new Point(lRight, lTop + lSize), new Point(lRight, lBottom - lSize),
					new Point(lRight - lSize, lBottom), new Point(lLeft + lSize, lBottom), new Point(lLeft, lBottom - lSize), new Point(lLeft, lTop + lSize)
				});
				return lPath;
			}
			int lDiameter = lSize * 2;
			lPath.AddArc(lLeft, lTop, lDiameter, lDiameter, 180, 90);
			lPath.AddArc(lRight - lDiameter, lTop, lDiameter, lDiameter, 270, 90);
			lPath.AddArc(lRight - lDiameter, lBottom - lDiameter, lDiameter, lDiameter, 0, 90);
			lPath.AddArc(lLeft, lBottom - lDiameter, lDiameter, lDiameter, 90, 90);
			lPath.CloseFigure();
			return lPath;
		}

		private Rectangle GetArrowBounds()
		{
			int lSize = Math.Max(0, m_captionSize - 8);
			return new Rectangle(this.Width - lSize - 6, (m_captionSize - lSize) / 2, lSize, lSize);
		}

		private void DrawArrow(Graphics pGraphics)
		{
			Rectangle lArrow = this.GetArrowBounds();
			if (lArrow.Width < 4)
				return;
			int lMiddle = lArrow.Left + lArrow.Width / 2;
			Point[] lPoints = m_collapsed
				? new[] { new Point(lArrow.Left, lArrow.Top + 2), new Point(lArrow.Right, lArrow.Top + 2), new Point(lMiddle, lArrow.Bottom - 2) }
				: new[] { new Point(lArrow.Left, lArrow.Bottom - 2), new Point(lArrow.Right, lArrow.Bottom - 2), new Point(lMiddle, lArrow.Top + 2) };
			using (SolidBrush lBrush = new SolidBrush(m_arrowHovered ? this.DirectionCtrlHoverColor : this.DirectionCtrlColor))
				pGraphics.FillPolygon(lBrush, lPoints);
		}

		#endregion

		#region Mouse

		/// <inheritdoc/>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool lHovered = this.GetArrowBounds().Contains(e.Location);
			if (lHovered != m_arrowHovered)
			{
				m_arrowHovered = lHovered;
				this.Invalidate(new Rectangle(0, 0, this.Width, m_captionSize));
			}
		}

		/// <inheritdoc/>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (m_arrowHovered)
			{
				m_arrowHovered = false;
				this.Invalidate(new Rectangle(0, 0, this.Width, m_captionSize));
			}
		}

		/// <inheritdoc/>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button == MouseButtons.Left && this.GetArrowBounds().Contains(e.Location))
				this.Collapsed = !this.Collapsed;
		}

		#endregion

		#region Layout

		private void UpdatePadding()
		{
			this.Padding = new Padding(1, m_captionSize + 1, 1, 1);
		}

		#endregion
	}
}
