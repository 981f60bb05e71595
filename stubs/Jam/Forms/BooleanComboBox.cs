// Stand-in for the maker's framework, Jam.Forms.BooleanComboBox: a drop-down list to choose True or
// False.
using System.ComponentModel;

namespace Jam.Forms
{
	/// <summary>
	/// An <see cref="EnumComboBox"/> of the two members False and True, preset to False.
	/// </summary>
	public class BooleanComboBox : EnumComboBox
	{
		#region Nested types

		/// <summary>
		/// The two choices, named as <see cref="bool.ToString()"/> names them.
		/// </summary>
		public enum BooleanValue
		{
			/// <summary>False.</summary>
			False,
			/// <summary>True.</summary>
			True
		}

		#endregion

		#region Construction

		/// <summary>
		/// Creates the list with False selected.
		/// </summary>
		public BooleanComboBox()
		{
			this.EnumType = typeof(BooleanValue);
			this.SelectedEnum = BooleanValue.False;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Whether True is selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool TrueSelected
		{
			get { return BooleanValue.True.Equals(this.SelectedEnum); }
			set { this.SelectedEnum = value ? BooleanValue.True : BooleanValue.False; }
		}

		#endregion
	}
}
