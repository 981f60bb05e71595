// Stand-in for the maker's framework: the header band of a Jam.Forms.Wizard.WizardPage, showing the
// page title (the page's Text), its description and an image.
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Forms.Wizard
{
	/// <summary>
	/// The header at the top of a <see cref="WizardPage"/>: title and description on the left, an
	/// image on the right, and a line below. Hide it with <see cref="Control.Visible"/>.
	/// </summary>
	public class WizardPageHeader : Panel
	{
		#region Fields

		private readonly Label m_titleLabel;
		private readonly Label m_descriptionLabel;
		private readonly PictureBox m_pictureBox;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty header, docked to the top of its page.
		/// </summary>
		public WizardPageHeader()
		{
			this.Dock = DockStyle.Top;
			this.Height = 64;
			this.BackColor = SystemColors.Window;

			m_pictureBox = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage };
			m_titleLabel = new Label { Location = new Point(12, 8), AutoSize = false, Height = 18, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			m_titleLabel.Font = new Font(this.Font, FontStyle.Bold);
			m_descriptionLabel = new Label { Location = new Point(24, 28), AutoSize = false, Height = 32, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			Label lLine = new Label { Dock = DockStyle.Bottom, Height = 2, BorderStyle = BorderStyle.Fixed3D };

			this.Controls.Add(m_titleLabel);
			this.Controls.Add(m_descriptionLabel);
			this.Controls.Add(m_pictureBox);
			this.Controls.Add(lLine);
			this.LayoutLabels();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The image shown at the right of the header; null shows none.
		/// </summary>
		public Image Image
		{
			get { return m_pictureBox.Image; }
			set
			{
				m_pictureBox.Image = value;
				if (value != null)
					m_pictureBox.Width = System.Math.Max(64, value.Width + 8);
				this.LayoutLabels();
			}
		}

		/// <summary>
		/// The bold title line.
		/// </summary>
		public string Title
		{
			get { return m_titleLabel.Text; }
			set { m_titleLabel.Text = value; }
		}

		/// <summary>
		/// The description below the title.
		/// </summary>
		public string Description
		{
			get { return m_descriptionLabel.Text; }
			set { m_descriptionLabel.Text = value; }
		}

		#endregion

		#region Layout

		/// <inheritdoc/>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			this.LayoutLabels();
		}

		private void LayoutLabels()
		{
			if (m_titleLabel == null)
				return;
			int lWidth = System.Math.Max(10, this.ClientSize.Width - m_pictureBox.Width - m_titleLabel.Left - 4);
			m_titleLabel.Width = lWidth;
			m_descriptionLabel.Width = System.Math.Max(10, lWidth - (m_descriptionLabel.Left - m_titleLabel.Left));
		}

		#endregion
	}
}
