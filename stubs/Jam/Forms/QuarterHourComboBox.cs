// Stand-in for the maker's framework, Jam.Forms.QuarterHourComboBox: picks a quarter of an hour of
// the day (0 = 00:00 … 95 = 23:45) from a window of consecutive quarters.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// Lists <see cref="QuarterCount"/> quarters of the day starting at quarter
	/// <see cref="QuarterShift"/>, shown as times (e.g. quarter 37 as 09:15).
	/// </summary>
	public class QuarterHourComboBox : JamComboBox
	{
		#region Constants

		private const int cQuartersPerDay = 96;

		#endregion

		#region Fields

		private int m_quarterCount = cQuartersPerDay;
		private int m_quarterShift;

		#endregion

		#region Construction

		/// <summary>
		/// Creates the box listing the whole day.
		/// </summary>
		public QuarterHourComboBox()
		{
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.FillItems();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The number of quarters listed.
		/// </summary>
		[DefaultValue(cQuartersPerDay)]
		public int QuarterCount
		{
			get { return m_quarterCount; }
			set
			{
				m_quarterCount = Math.Max(0, value);
				this.FillItems();
			}
		}

		/// <summary>
		/// The quarter of the day of the first item.
		/// </summary>
		[DefaultValue(0)]
		public int QuarterShift
		{
			get { return m_quarterShift; }
			set
			{
				m_quarterShift = Math.Max(0, value);
				this.FillItems();
			}
		}

		/// <summary>
		/// The selected quarter of the day (-1 for none). A quarter before the first item selects the
		/// first, one after the last item selects the last.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedQuarter
		{
			get { return this.SelectedIndex < 0 ? -1 : m_quarterShift + this.SelectedIndex; }
			set
			{
				if (this.Items.Count == 0)
					return;
				this.SelectedIndex = Math.Min(Math.Max(value - m_quarterShift, 0), this.Items.Count - 1);
			}
		}

		#endregion

		#region Methods

		private void FillItems()
		{
			this.BeginUpdate();
			this.Items.Clear();
			for (int i = 0; i < m_quarterCount && m_quarterShift + i < cQuartersPerDay; i++)
			{
				TimeSpan lTime = TimeSpan.FromMinutes((m_quarterShift + i) * 15);
				this.Items.Add(lTime.ToString(@"hh\:mm", CultureInfo.CurrentCulture));
			}
			this.EndUpdate();
		}

		#endregion
	}
}
