namespace Cysaren.ServerSentinel.InstallationWizard.Resources;

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
internal class Installation
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static ResourceManager ResourceManager
	{
		get
		{
			if (resourceMan == null)
			{
				resourceMan = new ResourceManager("Jam.ServerSentinel.InstallationWizard.Resources.Installation", typeof(Installation).Assembly);
			}
			return resourceMan;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static CultureInfo Culture
	{
		get
		{
			return resourceCulture;
		}
		set
		{
			resourceCulture = value;
		}
	}

	internal static Bitmap ProductIcon => (Bitmap)ResourceManager.GetObject("ProductIcon", resourceCulture);

	internal static string SetupRemoteSettingsUriInvalid => ResourceManager.GetString("SetupRemoteSettings_UriInvalid", resourceCulture);

	internal static string StepAddingIxbeBexSites => ResourceManager.GetString("Step_AddingIxbeBexSites", resourceCulture);

	internal static string StepCreateBackup => ResourceManager.GetString("Step_CreateBackup", resourceCulture);

	internal static string StepCreateUpdateDatabaseScheme => ResourceManager.GetString("Step_CreateUpdateDatabaseScheme", resourceCulture);

	internal static string StepFinished => ResourceManager.GetString("Step_Finished", resourceCulture);

	internal static string StepInstallingCertificates => ResourceManager.GetString("Step_InstallingCertificates", resourceCulture);

	internal static string StepInstallingService => ResourceManager.GetString("Step_InstallingService", resourceCulture);

	internal static string StepPerformingUpdatesPart1 => ResourceManager.GetString("Step_PerformingUpdatesPart1", resourceCulture);

	internal static string StepPerformingUpdatesPart2 => ResourceManager.GetString("Step_PerformingUpdatesPart2", resourceCulture);

	internal Installation()
	{
	}
}
