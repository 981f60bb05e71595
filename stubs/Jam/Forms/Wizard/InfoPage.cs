// Stand-in for the maker's framework, Jam.Forms.Wizard.InfoPage: the content of a welcome or
// information page of a Wizard, an image at the left and a text beside it.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Forms.Wizard
{
	/// <summary>
	/// An image on the left and a text on the right, for a wizard page without header.
	/// </summary>
	public class InfoPage : UserControl
	{
		#region Fields

		private readonly PictureBox m_pictureBox;
		private readonly Label m_textLabel;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty page, filling its parent.
		/// </summary>
		public InfoPage()
		{
			m_textLabel = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
			m_pictureBox = new PictureBox { Dock = DockStyle.Left, Width = 164, SizeMode = PictureBoxSizeMode.StretchImage };
			this.Controls.Add(m_textLabel);
			this.Controls.Add(m_pictureBox);
			this.Dock = DockStyle.Fill;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The image at the left; null shows none.
		/// </summary>
		public Image Image
		{
			get { return m_pictureBox.Image; }
			set
			{
				m_pictureBox.Image = value;
				m_pictureBox.Visible = value != null;
			}
		}

		/// <summary>
		/// The text of the page.
		/// </summary>
		[Localizable(true)]
		public string PageText
		{
			get { return m_textLabel.Text; }
			set { m_textLabel.Text = value; }
		}

		#endregion
	}
}
