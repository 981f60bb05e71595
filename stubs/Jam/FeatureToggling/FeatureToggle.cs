// Stand-in for the maker's framework, Jam.FeatureToggling.FeatureToggle.
using System;
using System.Configuration;

namespace Jam.FeatureToggling
{
	/// <summary>
	/// Tells whether a feature is switched on. A feature (a member of the product's feature enum) is on
	/// when the application's appSettings hold "FeatureToggle.&lt;member name&gt;" = true, or the environment
	/// variable JAM_FEATURE_&lt;MEMBER NAME&gt; is true; otherwise it is off.
	/// </summary>
	public static class FeatureToggle
	{
		/// <summary>
		/// Returns whether the feature <paramref name="pFeature"/> is switched on.
		/// </summary>
		public static bool IsEnabled(Enum pFeature)
		{
			if (pFeature == null)
				return false;
			string lName = pFeature.ToString();
			bool lEnabled;
			string lValue = Environment.GetEnvironmentVariable("JAM_FEATURE_" + lName.ToUpperInvariant());
			if (!string.IsNullOrEmpty(lValue) && bool.TryParse(lValue, out lEnabled))
				return lEnabled;
			lValue = ConfigurationManager.AppSettings["FeatureToggle." + lName];
			return !string.IsNullOrEmpty(lValue) && bool.TryParse(lValue, out lEnabled) && lEnabled;
		}
	}
}
