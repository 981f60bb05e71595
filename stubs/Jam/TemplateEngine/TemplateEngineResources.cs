// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
using System;
using System.Collections.Generic;

namespace Jam.TemplateEngine
{
	/// <summary>
	/// The template engine's group keys and their display texts.
	/// </summary>
	public static class TemplateEngineResources
	{
		#region Keys

		/// <summary>
		/// Key of the sensor data group.
		/// </summary>
		public const string TemplateEngine_Group_SensorData = "TemplateEngine_Group_SensorData";

		/// <summary>
		/// Key of the condition group.
		/// </summary>
		public const string TemplateEngine_Group_Condition = "TemplateEngine_Group_Condition";

		/// <summary>
		/// Key of the sensor group; the product also names it plainly "Sensor".
		/// </summary>
		public const string TemplateEngine_Group_Sensor = "Sensor";

		/// <summary>
		/// Key of the environment group (date, time, computer).
		/// </summary>
		public const string TemplateEngine_Group_Environment = "TemplateEngine_Group_Environment";

		#endregion

		#region Texts

		private static readonly Dictionary<string, string> sTexts = new Dictionary<string, string>(StringComparer.Ordinal)
		{
			{ TemplateEngine_Group_SensorData, "Sensor data" },
			{ TemplateEngine_Group_Condition, "Condition" },
			{ TemplateEngine_Group_Sensor, "Sensor" },
			{ TemplateEngine_Group_Environment, "Environment" },
		};

		/// <summary>
		/// Returns the display text of the group <paramref name="pGroup"/>: the text of a known key,
		/// else the group as given; an empty string for no group.
		/// </summary>
		public static string GetGroupText(string pGroup)
		{
			if (string.IsNullOrEmpty(pGroup))
				return string.Empty;
			string lText;
			return sTexts.TryGetValue(pGroup, out lText) ? lText : pGroup;
		}

		#endregion
	}
}
