// Stand-in for the maker's framework (Jam.TemplateEngine): only the members the product calls.
using System;
using System.Globalization;

namespace Jam.TemplateEngine
{
	/// <summary>
	/// The environment variables of every template: the current date and time and the computer.
	/// Each processing reads them anew.
	/// </summary>
	public class TemplateEnvironment
	{
		#region Properties

		/// <summary>
		/// Gets the current local date (short date of the current culture).
		/// </summary>
		[TemplateEngineSource("Date", TemplateEngineResources.TemplateEngine_Group_Environment)]
		public string Date
		{
			get { return System.DateTime.Now.ToString("d", CultureInfo.CurrentCulture); }
		}

		/// <summary>
		/// Gets the current local time (long time of the current culture).
		/// </summary>
		[TemplateEngineSource("Time", TemplateEngineResources.TemplateEngine_Group_Environment)]
		public string Time
		{
			get { return System.DateTime.Now.ToString("T", CultureInfo.CurrentCulture); }
		}

		/// <summary>
		/// Gets the current local date and time.
		/// </summary>
		[TemplateEngineSource("DateTime", TemplateEngineResources.TemplateEngine_Group_Environment)]
		public string DateTime
		{
			get { return System.DateTime.Now.ToString("G", CultureInfo.CurrentCulture); }
		}

		/// <summary>
		/// Gets the name of this computer.
		/// </summary>
		[TemplateEngineSource("MachineName", TemplateEngineResources.TemplateEngine_Group_Environment)]
		public string MachineName
		{
			get { return Environment.MachineName; }
		}

		/// <summary>
		/// Gets the name of the user the process runs as.
		/// </summary>
		[TemplateEngineSource("UserName", TemplateEngineResources.TemplateEngine_Group_Environment)]
		public string UserName
		{
			get { return Environment.UserName; }
		}

		#endregion
	}
}
