// Stand-in for the maker's framework, Jam.Forms.NumberTextBox: a text box that takes only the
// characters of a number.
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A text box for numbers: while <see cref="ValidateInput"/> is set, typed characters that cannot
	/// be part of a number of <see cref="InputType"/> are refused.
	/// </summary>
	public class NumberTextBox : TextBox
	{
		#region Properties

		/// <summary>
		/// The kind of number accepted.
		/// </summary>
		[DefaultValue(NumberInputTypes.Decimal)]
		public NumberInputTypes InputType { get; set; } = NumberInputTypes.Decimal;

		/// <summary>
		/// Whether typed characters are checked.
		/// </summary>
		[DefaultValue(true)]
		public bool ValidateInput { get; set; } = true;

		#endregion

		#region Overrides

		/// <inheritdoc/>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || !this.ValidateInput || char.IsControl(e.KeyChar))
				return;
			e.Handled = !this.IsAccepted(e.KeyChar);
		}

		private bool IsAccepted(char pChar)
		{
			if (char.IsDigit(pChar))
				return true;
			NumberFormatInfo lFormat = CultureInfo.CurrentCulture.NumberFormat;
			string lText = this.Text.Remove(this.SelectionStart, this.SelectionLength);
			if (this.InputType != NumberInputTypes.Integer && lFormat.NegativeSign.IndexOf(pChar) == 0)
				return this.SelectionStart == 0 && !lText.Contains(lFormat.NegativeSign);
			if (this.InputType == NumberInputTypes.Decimal && lFormat.NumberDecimalSeparator.IndexOf(pChar) == 0)
				return !lText.Contains(lFormat.NumberDecimalSeparator);
			return false;
		}

		#endregion
	}
}
