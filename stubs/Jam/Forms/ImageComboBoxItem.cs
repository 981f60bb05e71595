// Stand-in for the maker's framework, Jam.Forms.ImageComboBoxItem: an owner-drawn combo box item
// made of an image and a text.
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A combo box item of a text with an optional image, drawn by <see cref="DrawItem"/>.
	/// </summary>
	public class ImageComboBoxItem
	{
		#region Construction

		/// <summary>
		/// Creates the item <paramref name="pText"/> with <paramref name="pImage"/> (may be null).
		/// </summary>
		public ImageComboBoxItem(string pText, Image pImage)
		{
			this.Text = pText;
			this.Image = pImage;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The text of the item.
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// The image left of the text; null leaves its place empty.
		/// </summary>
		public Image Image { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Draws the item into the bounds of <paramref name="pArgs"/> of the owner-drawn
		/// <paramref name="pDisplayControl"/>: background, image (scaled to the item height) and text.
		/// </summary>
		public void DrawItem(Control pDisplayControl, DrawItemEventArgs pArgs)
		{
			pArgs.DrawBackground();
			Rectangle lBounds = pArgs.Bounds;
			int lImageSize = lBounds.Height - 2;
			if (this.Image != null)
				pArgs.Graphics.DrawImage(this.Image, lBounds.Left + 1, lBounds.Top + 1, lImageSize, lImageSize);
			Rectangle lTextBounds = new Rectangle(lBounds.Left + lImageSize + 4, lBounds.Top, lBounds.Width - lImageSize - 4, lBounds.Height);
			TextRenderer.DrawText(pArgs.Graphics, this.Text, pArgs.Font ?? pDisplayControl.Font, lTextBounds, pArgs.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			pArgs.DrawFocusRectangle();
		}

		/// <summary>
		/// Returns the text, which a combo box shows when it does not draw the item.
		/// </summary>
		public override string ToString()
		{
			return this.Text ?? string.Empty;
		}

		#endregion
	}
}
