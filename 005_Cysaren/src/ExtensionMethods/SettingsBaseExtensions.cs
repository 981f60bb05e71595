using System.Configuration;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions to settings classes
    /// </summary>
    public static class SettingsBaseExtensions
    {
        /// <summary>
        /// Saves the settings. With pAllValues every value is written, also those never changed
        /// (a plain Save writes only changed values), e.g. to create a settings file with the
        /// defaults.
        /// </summary>
        public static void Save(this SettingsBase pSettings, bool pAllValues)
        {
            if (pAllValues)
            {
                foreach (SettingsProperty lProperty in pSettings.Properties)
                {
                    // Reading loads the value, so it is in PropertyValues.
                    var lDummy = pSettings[lProperty.Name];
                }

                foreach (SettingsPropertyValue lValue in pSettings.PropertyValues)
                {
                    lValue.IsDirty = true;
                }
            }

            pSettings.Save();
        }
    }
}
