// Stand-in for the maker's framework, Jam.Forms.UserControls.TimespanPicker: entry of a time span as
// days, hours, minutes and seconds, kept between a minimum and a maximum.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Forms.UserControls
{
	/// <summary>
	/// Four number fields (days, hours, minutes, seconds) for a <see cref="TimeSpan"/> between
	/// <see cref="MinimumTimeSpan"/> and <see cref="MaximumTimeSpan"/>.
	/// </summary>
	public class TimespanPicker : UserControl
	{
		#region Fields

		private readonly NumericUpDown m_days;
		private readonly NumericUpDown m_hours;
		private readonly NumericUpDown m_minutes;
		private readonly NumericUpDown m_seconds;
		private TimeSpan m_minimum = TimeSpan.MinValue;
		private TimeSpan m_maximum = TimeSpan.MaxValue;
		private bool m_updating;

		#endregion

		#region Construction

		/// <summary>
		/// Creates the picker showing zero.
		/// </summary>
		public TimespanPicker()
		{
			m_days = this.AddField("d", 0, 0, 99999);
			m_hours = this.AddField("h", 1, 0, 23);
			m_minutes = this.AddField("min", 2, 0, 59);
			m_seconds = this.AddField("s", 3, 0, 59);
			this.Size = new Size(4 * 80, 22);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The time span (whole seconds), kept within the minimum and the maximum.
		/// </summary>
		public TimeSpan TimeSpan
		{
			get
			{
				return new TimeSpan((int)m_days.Value, (int)m_hours.Value, (int)m_minutes.Value, (int)m_seconds.Value);
			}
			set
			{
				if (value < m_minimum)
					value = m_minimum;
				if (value > m_maximum)
					value = m_maximum;
				if (value < TimeSpan.Zero)
					value = TimeSpan.Zero;
				m_updating = true;
				try
				{
					m_days.Value = Math.Min(m_days.Maximum, value.Days);
					m_hours.Value = value.Hours;
					m_minutes.Value = value.Minutes;
					m_seconds.Value = value.Seconds;
				}
				finally
				{
					m_updating = false;
				}
			}
		}

		/// <summary>The smallest time span accepted.</summary>
		public TimeSpan MinimumTimeSpan
		{
			get { return m_minimum; }
			set { m_minimum = value; }
		}

		/// <summary>The largest time span accepted.</summary>
		public TimeSpan MaximumTimeSpan
		{
			get { return m_maximum; }
			set { m_maximum = value; }
		}

		#endregion

		#region Methods

		private NumericUpDown AddField(string pUnit, int pPosition, int pMinimum, int pMaximum)
		{
			NumericUpDown lField = new NumericUpDown { Minimum = pMinimum, Maximum = pMaximum, Location = new Point(pPosition * 80, 0), Width = 50 };
			Label lLabel = new Label { Text = pUnit, Location = new Point(pPosition * 80 + 52, 3), AutoSize = true };
			lField.ValueChanged += (pSender, pArgs) =>
			{
				if (!m_updating)
					this.TimeSpan = this.TimeSpan;
			};
			this.Controls.Add(lField);
			this.Controls.Add(lLabel);
			return lField;
		}

		#endregion
	}
}
