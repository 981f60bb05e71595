using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
	public partial class DataChartViewModel
	{
		/// <summary>
		/// Names the units the size and time panes are scaled to in their axis titles.
		/// </summary>
		private void UpdateNumericAxisTitle(ByteUnit pByteUnit, TimeUnit pTimeUnit)
		{
			SizeAxisTitle = DataViewResources.AxisYTitle_Size.FormatString(pByteUnit.GetDisplayName());
			TimeAxisTitle = DataViewResources.AxisYTitle_Time.FormatString(pTimeUnit.GetDisplayName());
		}
	}
}
