/*
 * Holds one timestamped reading of a series: its time, its ComplexValue and the SeriesInfo it
 * belongs to, all set once by the constructor and read-only afterwards.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
	public class DataPoint
	{
		private ComplexValue _ComplexValue;
		private DateTime _DateTime;
		private SeriesInfo _SeriesInfo;


		public ComplexValue ComplexValue
		{
			get { return _ComplexValue; }
			private set { _ComplexValue = value; }
		}


		public DateTime DateTime
		{
			get { return _DateTime; }
			private set { _DateTime = value; }
		}


		public SeriesInfo SeriesInfo
		{
			get { return _SeriesInfo; }
			private set { _SeriesInfo = value; }
		}


		/// <summary>
		/// Forwards to ComplexValue.Value, so it throws a NullReferenceException if the point was
		/// built with a null ComplexValue.
		/// </summary>
		public double? Value
		{
			get { return ComplexValue.Value; }
		}


		public DataPoint(DateTime pDateTime, ComplexValue pValue, SeriesInfo pSeriesInfo)
		{
			DateTime = pDateTime;
			ComplexValue = pValue;
			SeriesInfo = pSeriesInfo;
		}
	}
}
