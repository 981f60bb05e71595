/*
 * Holds the GUI configuration as five section objects, each initialised from that section's
 * Default, and gives internal callers one shared object through Instance. Reload and Save pass
 * through to the general, log, formatting and view sections in that fixed order, and neither
 * reaches the WCF section.
 */
namespace Cysaren.ServerSentinel.Configuration
{
    public class GuiSettings
    {
        private readonly GuiGeneralSettings general = GuiGeneralSettings.Default;
        private readonly GuiLogSettings log = GuiLogSettings.Default;
        private readonly GuiFormattingSettings valueFormatting = GuiFormattingSettings.Default;
        private readonly GuiViewSettings view = GuiViewSettings.Default;
        private readonly GuiWcfSettings wcfSettings = GuiWcfSettings.Default;
        /// <summary>
        /// Built once when the type is initialised; the implicit public constructor still lets
        /// other code create separate objects.
        /// </summary>
        private static readonly GuiSettings instance = new GuiSettings();
        public GuiGeneralSettings General { get { return general; } }
        public GuiLogSettings Log { get { return log; } }
        public GuiFormattingSettings ValueFormatting { get { return valueFormatting; } }
        public GuiViewSettings View { get { return view; } }
        public GuiWcfSettings WcfSettings { get { return wcfSettings; } }
        internal static GuiSettings Instance { get { return instance; } }
        /// <summary>
        /// Re-reads general, log, formatting and view sections; the service connection section is not
        /// touched here.
        /// </summary>
        public void Reload()
        {
            General.Reload();
            Log.Reload();
            ValueFormatting.Reload();
            View.Reload();
        }
        /// <summary>
        /// Mirrors Reload, so this call does not write WcfSettings changes either.
        /// </summary>
        public void Save()
        {
            General.Save();
            Log.Save();
            ValueFormatting.Save();
            View.Save();
        }
    }
}
