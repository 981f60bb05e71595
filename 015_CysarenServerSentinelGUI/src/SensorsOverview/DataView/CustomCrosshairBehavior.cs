/*
 * Rewrites the crosshair label text on a DevExpress chart so that every series value is shown in
 * its own unit and all values line up in one column. Attaching the behavior subscribes its handler
 * to the chart's custom crosshair draw event, and detaching unsubscribes it. For each crosshair
 * element, the handler reads the DataPoint or points stored in the series point's Tag and averages
 * them when there are several. It formats the result according to the unit type and the GUI
 * settings. It then pads the series name with tabs up to the widest measured name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Cysaren.ExtensionMethods;

using DevExpress.Xpf.Charts;

using Jam.Text;
using Jam.Utils;

using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
	public class CustomCrosshairBehavior : Behavior<ChartControl>
	{
		protected override void OnAttached()
		{
			AssociatedObject.CustomDrawCrosshair += OnCustomDrawCrosshair;

			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			AssociatedObject.CustomDrawCrosshair -= OnCustomDrawCrosshair;

			base.OnDetaching();
		}

		private static void OnCustomDrawCrosshair(object pSender, CustomDrawCrosshairEventArgs e)
		{
			ChartControl chart = (ChartControl)pSender;
			// These casts expect an XYDiagram2D whose X axis uses automatic date-time scale
			// options; any other setup throws InvalidCastException.
			DevExpress.Xpf.Charts.XYDiagram2D diagram = (DevExpress.Xpf.Charts.XYDiagram2D)chart.Diagram;

			AutomaticDateTimeScaleOptions dateOptions = (AutomaticDateTimeScaleOptions)diagram.AxisX.DateTimeScaleOptions;
			AggregateFunction agg = dateOptions.AggregateFunction;

			// Only Average aggregation is allowed, because grouped tags are averaged below and any
			// other chart aggregation would show different numbers than the label.
			if (agg != AggregateFunction.Average)
			{
				throw new InvalidOperationException();
			}

			if (e.CrosshairElementGroups.IsEmpty())
			{
				return;
			}

			// This is the width of the widest "name:\t" among all elements, each measured in its
			// own series font, and it is the column every value is padded to.
			double maxDataLabelWidth = e.CrosshairElementGroups.SelectMany(pGroup => pGroup.CrosshairElements).Select(pPrimary => MeasureTextSize(pPrimary.Series.DisplayName + ":\t", pPrimary.Series)).Max(pSize => pSize.Width);

			foreach (CrosshairElementGroup group in e.CrosshairElementGroups)
			{
				foreach (CrosshairElement primary in group.CrosshairElements)
				{
					double? value;
					Type unitType;

					// A Tag that holds a sequence is treated as several aggregated DataPoints; the
					// first point's unit type stands for the whole group.
					if (primary.SeriesPoint.Tag is IEnumerable<object> points)
					{
						List<DataPoint> cpoints = points.Cast<DataPoint>().ToList();

						value = cpoints.Average(pPoint => pPoint.ComplexValue.RawValue);

						unitType = cpoints.First().ComplexValue.UnitType;
					}
					else
					{
						value = ((DataPoint)primary.SeriesPoint.Tag).ComplexValue.RawValue;

						unitType = ((DataPoint)primary.SeriesPoint.Tag).ComplexValue.UnitType;
					}

					string strValue = "n/a";

					if (value.HasValue)
					{
						strValue = FormatValue(value.Value, unitType);
					}

					string text = primary.Series.DisplayName + ":";

					// Tabs are added until the measured width reaches the target; for example, a
					// name measuring 40 against a target of 60 gets tabs until it measures at
					// least 60.
					while (MeasureTextSize(text, primary.Series).Width < maxDataLabelWidth)
					{
						text += "\t";
					}

					text += strValue;

					((CrosshairLabelElementBase)primary.LabelElement).Text = text;
				}
			}
		}

		/// <summary>
		/// Byte and time values are cast to long, which drops any fraction left by averaging. They
		/// are then shown with 2 decimals, either in the unit chosen in the settings or in an
		/// automatically picked unit.
		/// </summary>
		private static string FormatValue(double pValue, Type pUnitType)
		{
			string retVal = null;

			if (pUnitType == typeof(ByteUnit))
			{
				ByteUnit targetUnit = GuiSettings.Default.SizeUnit;

				if (targetUnit == ByteUnit.Automatic)
				{
					retVal = UnitFormatter.FormatByte((long)pValue, new FormattingOptions<ByteUnit>(FormattingMode.Automatic, 2)).ToString();
				}
				else
				{
					retVal = UnitFormatter.FormatByte((long)pValue, new FormattingOptions<ByteUnit>(FormattingMode.Manual, 2) { TargetUnit = targetUnit }).ToString();
				}
			}
			else if (pUnitType == typeof(TimeUnit))
			{
				TimeUnit targetUnit = GuiSettings.Default.TimeUnit;

				if (targetUnit == TimeUnit.Automatic)
				{
					retVal = UnitFormatter.FormatTime((long)pValue, new FormattingOptions<TimeUnit>(FormattingMode.Automatic, 2)).ToString();
				}
				else
				{
					retVal = UnitFormatter.FormatTime((long)pValue, new FormattingOptions<TimeUnit>(FormattingMode.Manual, 2) { TargetUnit = targetUnit }).ToString();
				}
			}
			else if (pUnitType == typeof(PercentUnit))
			{
				// The raw value is in percent points and the "P" format multiplies by 100, so 42.5
				// becomes 0.425 and is shown as 42.50 % in en-US.
				double tempValue = pValue / 100.0;
				retVal = tempValue.ToString("P", System.Globalization.CultureInfo.CurrentCulture);
			}
			else if (pUnitType == typeof(TemperatureUnit))
			{
				retVal = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:N2} °C", pValue);
			}
			else
			{
				// Values of any other unit type are shown as whole numbers with group separators.
				retVal = pValue.ToString("N0", System.Globalization.CultureInfo.CurrentCulture);
			}

			return retVal;
		}

		/// <summary>
		/// The text is measured in the control's font family, style, weight, stretch and size; the
		/// brush does not affect the size.
		/// </summary>
		public static Size MeasureTextSize(string pText, Control pControl)
		{
			Typeface tf = new Typeface(pControl.FontFamily, pControl.FontStyle, pControl.FontWeight, pControl.FontStretch);

			FormattedText ft = new FormattedText(pText, System.Globalization.CultureInfo.CurrentCulture,
												 System.Windows.FlowDirection.LeftToRight, tf, pControl.FontSize, Brushes.Black);

			return new Size(ft.Width, ft.Height);
		}
	}
}
