/*
 * Picks the settings folder: SettingsPath returns ApplicationSettings' common path when
 * UseProgramData is set, otherwise its application-data path.
 */
namespace Cysaren.ServerSentinel.Configuration
{
	public class XmlFileSettingsProvider : Jam.Configuration.XmlFileSettingsProviderEx
	{
        /// <summary>
        /// Defaults to false, so settings that never set it use ApplicationDataConfigurationPath.
        /// </summary>
        private bool useProgramData = false;

        public bool UseProgramData {
            get { return useProgramData; }
            set { useProgramData = value; }
        }

		/// <summary>
		/// Checked on every read, so the flag's current value decides the path.
		/// </summary>
		public override string SettingsPath {
			get {
				if (useProgramData)
					return ApplicationSettings.CommonApplicationDataConfigurationPath;
				else
					return ApplicationSettings.ApplicationDataConfigurationPath;
			}
		}
	}
}
