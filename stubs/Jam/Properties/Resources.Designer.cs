// Stand-in for the maker's framework, Jam.Properties.Resources: the framework's own texts (in
// Resources.resx, embedded as Jam.Properties.Resources.resources) and its 16x16 state icons, which are
// blank placeholders.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Jam.Properties
{
	/// <summary>
	/// The texts and images of the framework.
	/// </summary>
	public static class Resources
	{
		private static ResourceManager sResourceManager;

		/// <summary>
		/// The resource manager of the texts.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get
			{
				if (sResourceManager == null)
					sResourceManager = new ResourceManager("Jam.Properties.Resources", typeof(Resources).Assembly);
				return sResourceManager;
			}
		}

		/// <summary>
		/// The culture the texts are read in; null: the current UI culture.
		/// </summary>
		public static CultureInfo Culture { get; set; }

		private static string GetString(string pName)
		{
			return ResourceManager.GetString(pName, Culture);
		}

		public static string AboutDialog_OpenBrowserError
		{
			get { return GetString("AboutDialog_OpenBrowserError"); }
		}

		public static string EventLogViewModel_ClearEventLogCommand_Are_you_sure_that_you_want_to_clear_the_complete_event_log_
		{
			get { return GetString("EventLogViewModel_ClearEventLogCommand_Are_you_sure_that_you_want_to_clear_the_complete_event_log_"); }
		}

		public static string EventLogViewModel_ClearEventLogCommand_Clear_the_event_log_
		{
			get { return GetString("EventLogViewModel_ClearEventLogCommand_Clear_the_event_log_"); }
		}

		/// <summary>A blank 16x16 placeholder of the error icon.</summary>
		public static Bitmap Error_16x16_72
		{
			get { return new Bitmap(16, 16); }
		}

		/// <summary>A blank 16x16 placeholder of the warning icon.</summary>
		public static Bitmap Warning_16x16_72
		{
			get { return new Bitmap(16, 16); }
		}

		/// <summary>A blank 16x16 placeholder of the information icon.</summary>
		public static Bitmap Info_16x16_72
		{
			get { return new Bitmap(16, 16); }
		}
	}
}
