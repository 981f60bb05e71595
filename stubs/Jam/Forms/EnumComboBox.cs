// Stand-in for the maker's framework, Jam.Forms.EnumComboBox: a drop-down list of the members of an
// enum, shown by their display texts, selected by value.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Jam.ResourceUtils;

namespace Jam.Forms
{
	/// <summary>
	/// Lists the members of <see cref="EnumType"/>: item i stands for <see cref="EnumValues"/>[i] and
	/// shows its translation from <see cref="RemoteResource"/> (or <see cref="ResourceUtils.RemoteResource.Default"/>).
	/// </summary>
	public class EnumComboBox : JamComboBox
	{
		#region Fields

		private Type m_enumType;
		private RemoteResource m_remoteResource;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty drop-down list.
		/// </summary>
		public EnumComboBox()
		{
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.EnumValues = new object[0];
		}

		#endregion

		#region Properties

		/// <summary>
		/// The enum whose members are listed; null lists nothing.
		/// </summary>
		[DefaultValue(null)]
		public Type EnumType
		{
			get { return m_enumType; }
			set
			{
				if (value != null && !value.IsEnum)
					throw new ArgumentException("The type " + value + " is no enum.", nameof(value));
				m_enumType = value;
				this.UpdateItems();
			}
		}

		/// <summary>
		/// The values listed, in item order.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Array EnumValues { get; protected set; }

		/// <summary>
		/// Translates the members for display; null uses the default translations.
		/// </summary>
		[DefaultValue(null)]
		public RemoteResource RemoteResource
		{
			get { return m_remoteResource; }
			set
			{
				m_remoteResource = value;
				if (m_enumType != null)
					this.UpdateItems();
			}
		}

		/// <summary>
		/// The selected enum value, null when nothing is selected. Setting a value that is not listed
		/// clears the selection.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedEnum
		{
			get
			{
				int lIndex = this.SelectedIndex;
				return lIndex >= 0 && this.EnumValues != null && lIndex < this.EnumValues.Length ? this.EnumValues.GetValue(lIndex) : null;
			}
			set { this.SelectedIndex = this.IndexOfValue(value); }
		}

		/// <summary>
		/// The member name of the selected value; setting parses a member name (ignoring case), and
		/// null or an unknown name clears the selection.
		/// </summary>
		[DefaultValue(null)]
		public string SelectedEnumAsText
		{
			get { return this.SelectedEnum?.ToString(); }
			set
			{
				object lValue = null;
				if (!string.IsNullOrEmpty(value) && m_enumType != null)
				{
					try
					{
						lValue = Enum.Parse(m_enumType, value, true);
					}
					catch (ArgumentException)
					{
						lValue = null;
					}
				}
				this.SelectedEnum = lValue;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Fills <see cref="EnumValues"/> with the members of <see cref="EnumType"/> and the items with
		/// their display texts, keeping the selected value if it is still listed, else selecting the first.
		/// </summary>
		protected virtual void UpdateItems()
		{
			object lSelected = this.SelectedEnum;
			this.EnumValues = m_enumType == null ? new object[0] : Enum.GetValues(m_enumType);
			this.BeginUpdate();
			this.Items.Clear();
			RemoteResource lResource = m_remoteResource ?? RemoteResource.Default;
			foreach (object lValue in this.EnumValues)
				this.Items.Add(lResource.GetEnumTranslation(m_enumType, lValue.ToString()));
			this.EndUpdate();
			if (lSelected != null)
				this.SelectedEnum = lSelected;
			// A list of values always has one selected (the callers cast SelectedEnum to their enum).
			if (this.SelectedIndex < 0 && this.Items.Count > 0)
				this.SelectedIndex = 0;
		}

		private int IndexOfValue(object pValue)
		{
			if (pValue == null || this.EnumValues == null)
				return -1;
			if (m_enumType != null && pValue.GetType() != m_enumType && !(pValue is string))
			{
				try
				{
					pValue = Enum.ToObject(m_enumType, pValue);
				}
				catch (ArgumentException)
				{
					return -1;
				}
			}
			for (int i = 0; i < this.EnumValues.Length; i++)
			{
				if (Equals(this.EnumValues.GetValue(i), pValue))
					return i < this.Items.Count ? i : -1;
			}
			return -1;
		}

		#endregion
	}
}
