// Stand-in for the maker's framework, Jam.Forms.RadioButtonGroup: a titled container that reports
// which of its radio buttons is checked.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A titled group of radio buttons. <see cref="SelectedRadioButtonIndex"/> is the position of the
	/// checked button among the group's radio buttons (in tab order), or its Tag when
	/// <see cref="UseRadioButtonTagAsIndex"/> is set; -1 when none is checked.
	/// </summary>
	public class RadioButtonGroup : Panel
	{
		#region Fields

		private int m_selectedIndex = -1;
		private bool m_updating;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty group.
		/// </summary>
		public RadioButtonGroup()
		{
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.Padding = new Padding(0, 16, 0, 0);
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when <see cref="SelectedRadioButtonIndex"/> changes.
		/// </summary>
		public event EventHandler SelectedRadioButtonIndexChanged;

		#endregion

		#region Properties

		/// <summary>The colour of the title.</summary>
		public Color TitleColor { get; set; } = SystemColors.ControlText;

		/// <summary>The font of the title; null uses the control's font.</summary>
		public Font TitleFont { get; set; }

		/// <summary>The colour of the line after the title.</summary>
		public Color LineColor { get; set; } = SystemColors.ControlDark;

		/// <summary>The length of the line before the title in pixels.</summary>
		[DefaultValue(0)]
		public int LeadingLineLength { get; set; }

		/// <summary>Whether a button's Tag (an int) is its index instead of its position.</summary>
		[DefaultValue(false)]
		public bool UseRadioButtonTagAsIndex { get; set; }

		/// <summary>The title.</summary>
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

		/// <summary>
		/// The index of the checked radio button, -1 for none; setting it checks that button.
		/// </summary>
		[DefaultValue(-1)]
		public int SelectedRadioButtonIndex
		{
			get { return m_selectedIndex; }
			set
			{
				m_updating = true;
				try
				{
					RadioButton[] lButtons = this.GetRadioButtons();
					for (int i = 0; i < lButtons.Length; i++)
						lButtons[i].Checked = this.GetIndex(lButtons[i], i) == value;
				}
				finally
				{
					m_updating = false;
				}
				this.SetSelectedIndex(value);
			}
		}

		#endregion

		#region Methods

		/// <inheritdoc/>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is RadioButton lButton)
				lButton.CheckedChanged += this.OnRadioButtonCheckedChanged;
		}

		/// <inheritdoc/>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			if (e.Control is RadioButton lButton)
				lButton.CheckedChanged -= this.OnRadioButtonCheckedChanged;
		}

		private void OnRadioButtonCheckedChanged(object pSender, EventArgs pArgs)
		{
			if (m_updating)
				return;
			RadioButton[] lButtons = this.GetRadioButtons();
			int lIndex = -1;
			for (int i = 0; i < lButtons.Length; i++)
			{
				if (lButtons[i].Checked)
					lIndex = this.GetIndex(lButtons[i], i);
			}
			this.SetSelectedIndex(lIndex);
		}

		private void SetSelectedIndex(int pIndex)
		{
			if (m_selectedIndex == pIndex)
				return;
			m_selectedIndex = pIndex;
			this.SelectedRadioButtonIndexChanged?.Invoke(this, EventArgs.Empty);
		}

		private RadioButton[] GetRadioButtons()
		{
			return this.Controls.OfType<RadioButton>().OrderBy(pButton => pButton.TabIndex).ToArray();
		}

		private int GetIndex(RadioButton pButton, int pPosition)
		{
			return this.UseRadioButtonTagAsIndex && pButton.Tag is int lTag ? lTag : pPosition;
		}

		/// <inheritdoc/>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Font lFont = this.TitleFont ?? this.Font;
			Size lTextSize = TextRenderer.MeasureText(e.Graphics, this.Text, lFont);
			int lMiddle = lTextSize.Height / 2;
			using (Pen lPen = new Pen(this.LineColor))
			{
				if (this.LeadingLineLength > 0)
					e.Graphics.DrawLine(lPen, 0, lMiddle, this.LeadingLineLength, lMiddle);
				int lLineStart = this.LeadingLineLength + lTextSize.Width + 4;
				if (lLineStart < this.Width)
					e.Graphics.DrawLine(lPen, lLineStart, lMiddle, this.Width, lMiddle);
			}
			TextRenderer.DrawText(e.Graphics, this.Text, lFont, new Point(this.LeadingLineLength, 0), this.TitleColor);
		}

		#endregion
	}
}
