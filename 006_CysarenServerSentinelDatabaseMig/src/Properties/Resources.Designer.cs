namespace Cysaren.ServerSentinel.DatabaseMigration.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Cysaren.ServerSentinel.DatabaseMigration.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap HeaderIcon => (Bitmap)ResourceManager.GetObject("HeaderIcon", resourceCulture);

        internal static string DetectedWrongConfigurationMessage => ResourceManager.GetString("DetectedWrongConfigurationMessage", resourceCulture);

        internal static string ErrorDuringDatabaseMigration => ResourceManager.GetString("ErrorDuringDatabaseMigration", resourceCulture);

        internal static string MigrationError => ResourceManager.GetString("MigrationError", resourceCulture);

        internal static string MigrationNotCorrectFinished => ResourceManager.GetString("MigrationNotCorrectFinished", resourceCulture);

        internal static string MigrationSuccessfulFinished => ResourceManager.GetString("MigrationSuccessfulFinished", resourceCulture);

        internal static string ProgressCompleted => ResourceManager.GetString("ProgressCompleted", resourceCulture);

        internal static string ProgressCurrent => ResourceManager.GetString("ProgressCurrent", resourceCulture);

        internal static string ProgressCurrentMarquee => ResourceManager.GetString("ProgressCurrentMarquee", resourceCulture);

        internal static string ProgressTotal => ResourceManager.GetString("ProgressTotal", resourceCulture);

        internal static string SettingsInvalid => ResourceManager.GetString("SettingsInvalid", resourceCulture);

        internal static string TargetDatabaseMustBeDifferent => ResourceManager.GetString("TargetDatabaseMustBeDifferent", resourceCulture);

        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", resourceCulture);
    }
}
