// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
namespace Jam.TemplateEngine
{
	/// <summary>
	/// Keys of the predefined variable groups, for use in <see cref="TemplateEngineSourceAttribute"/>.
	/// </summary>
	public static class Groups
	{
		/// <summary>
		/// The group of the values a sensor measured.
		/// </summary>
		public const string SensorData = TemplateEngineResources.TemplateEngine_Group_SensorData;
	}

	/// <summary>
	/// What a template variable is used for, given as its group in <see cref="TemplateEngineSourceAttribute"/>.
	/// </summary>
	public static class TemplateEngineUsage
	{
		/// <summary>
		/// A setting of the sensor; listed in the sensor group.
		/// </summary>
		public const string Sensor = TemplateEngineResources.TemplateEngine_Group_Sensor;
	}

	/// <summary>
	/// The class of object a template variable belongs to, given as its group in <see cref="TemplateEngineSourceAttribute"/>.
	/// </summary>
	public static class TemplateEngineClassification
	{
		/// <summary>
		/// A sensor; listed in the sensor group.
		/// </summary>
		public const string Sensor = TemplateEngineResources.TemplateEngine_Group_Sensor;
	}
}
