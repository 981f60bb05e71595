// Stand-in for BrightIdeasSoftware.OLVColumn (ObjectListView is not served): a column of an ObjectListView
// that takes its text from each row object, through an AspectGetter or the property named by AspectName.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>
	/// A column of an <see cref="ObjectListView"/> that reads its cell values from the row objects.
	/// </summary>
	public class OLVColumn : ColumnHeader
	{
		#region Properties

		/// <summary>
		/// Name of the property (a dotted path such as "Type.Name" is followed) the column shows, when no
		/// AspectGetter is set.
		/// </summary>
		[DefaultValue(null)]
		public string AspectName { get; set; }

		/// <summary>
		/// Returns the value of a row object for this column; wins over AspectName.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AspectGetterDelegate AspectGetter { get; set; }

		/// <summary>
		/// Returns the image of a row object for this column (shown for the first column).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageGetterDelegate ImageGetter { get; set; }

		/// <summary>
		/// Whether the user may edit the cells of this column. This stand-in edits no cells, so only false
		/// takes effect.
		/// </summary>
		[DefaultValue(true)]
		public bool IsEditable { get; set; } = true;

		/// <summary>
		/// Whether the column widens to take the width the other columns leave free.
		/// </summary>
		[DefaultValue(false)]
		public bool FillsFreeSpace { get; set; }

		/// <summary>
		/// When the list is grouped by this column: group by the first letter of the text instead of the
		/// whole text.
		/// </summary>
		[DefaultValue(false)]
		public bool UseInitialLetterForGroup { get; set; }

		#endregion

		#region Internal methods

		/// <summary>
		/// The value of <paramref name="pRowObject"/> for this column: AspectGetter's result, else the
		/// AspectName property path, else null.
		/// </summary>
		internal object GetValue(object pRowObject)
		{
			if (pRowObject == null)
				return null;
			if (AspectGetter != null)
				return AspectGetter(pRowObject);
			if (string.IsNullOrEmpty(AspectName))
				return null;

			object lValue = pRowObject;
			foreach (string lPart in AspectName.Split('.'))
			{
				if (lValue == null)
					return null;
				PropertyInfo lProperty = lValue.GetType().GetProperty(lPart, BindingFlags.Public | BindingFlags.Instance);
				if (lProperty != null)
				{
					lValue = lProperty.GetValue(lValue, null);
					continue;
				}
				FieldInfo lField = lValue.GetType().GetField(lPart, BindingFlags.Public | BindingFlags.Instance);
				if (lField == null)
					return null;
				lValue = lField.GetValue(lValue);
			}
			return lValue;
		}

		/// <summary>
		/// The text of <paramref name="pRowObject"/> for this column (empty for null).
		/// </summary>
		internal string GetStringValue(object pRowObject)
		{
			object lValue = GetValue(pRowObject);
			if (lValue == null)
				return string.Empty;
			IFormattable lFormattable = lValue as IFormattable;
			return lFormattable != null ? lFormattable.ToString(null, CultureInfo.CurrentCulture) : lValue.ToString();
		}

		/// <summary>
		/// The image of <paramref name="pRowObject"/> for this column, from ImageGetter (null without one).
		/// </summary>
		internal object GetImage(object pRowObject)
		{
			return ImageGetter == null || pRowObject == null ? null : ImageGetter(pRowObject);
		}

		/// <summary>
		/// The group <paramref name="pRowObject"/> falls in when the list is grouped by this column.
		/// </summary>
		internal string GetGroupKey(object pRowObject)
		{
			string lText = GetStringValue(pRowObject);
			if (UseInitialLetterForGroup)
				return lText.Length == 0 ? string.Empty : lText.Substring(0, 1).ToUpper(CultureInfo.CurrentCulture);
			return lText;
		}

		#endregion
	}
}
