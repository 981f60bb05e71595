// Stand-in for the maker's framework, Jam.Forms.NetComputerComboBox: a combo box to type or pick a
// computer name. Without a Windows network browser, the list holds the local computer.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// An editable combo box of computer names; its list holds <see cref="LocalHostItem"/>, the name
	/// of this computer. With <see cref="LowerCase"/> the text is kept in lower case.
	/// </summary>
	public class NetComputerComboBox : JamComboBox, ISupportInitialize
	{
		#region Construction

		/// <summary>
		/// Creates the box with the local computer in its list.
		/// </summary>
		public NetComputerComboBox()
		{
			this.LocalHostItem = Environment.MachineName;
			this.Items.Add(this.LocalHostItem);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The list item that stands for this computer.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object LocalHostItem { get; }

		/// <summary>
		/// Whether names from the list are suggested while typing, without opening the list.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoSuggestWithoutList
		{
			get { return this.AutoCompleteMode != AutoCompleteMode.None; }
			set
			{
				this.AutoCompleteSource = value ? AutoCompleteSource.ListItems : AutoCompleteSource.None;
				this.AutoCompleteMode = value ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None;
			}
		}

		/// <summary>
		/// Whether typed and selected names are turned into lower case.
		/// </summary>
		[DefaultValue(false)]
		public bool LowerCase { get; set; }

		#endregion

		#region Overrides

		/// <inheritdoc/>
		protected override void OnTextChanged(EventArgs e)
		{
			if (this.LowerCase && this.Text != this.Text.ToLowerInvariant())
			{
				int lSelection = this.SelectionStart;
				this.Text = this.Text.ToLowerInvariant();
				this.SelectionStart = Math.Min(lSelection, this.Text.Length);
				return;
			}
			base.OnTextChanged(e);
		}

		#endregion

		#region ISupportInitialize

		/// <summary>Begins the designer's initialization; nothing to hold back.</summary>
		public void BeginInit()
		{
		}

		/// <summary>Ends the designer's initialization.</summary>
		public void EndInit()
		{
		}

		#endregion
	}
}
