namespace Cysaren.ServerSentinel.GUI.Configuration
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class PurgeOlderThanResources
	{
		private static System.Resources.ResourceManager resourceMan;

		private static System.Globalization.CultureInfo resourceCulture;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((object)resourceMan == null)
				{
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Cysaren.ServerSentinel.GUI.Configuration.PurgeOlderThanResources", typeof(PurgeOlderThanResources).Assembly);
					PurgeOlderThanResources.resourceMan = temp;
				}
				return PurgeOlderThanResources.resourceMan;
			}
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture
		{
			get
			{
				return PurgeOlderThanResources.resourceCulture;
			}
			set
			{
				PurgeOlderThanResources.resourceCulture = value;
			}
		}

		internal static string Disabled_DisplayName
		{
			get
			{
				return PurgeOlderThanResources.ResourceManager.GetString("Disabled_DisplayName", PurgeOlderThanResources.resourceCulture);
			}
		}

		internal static string Fourteen_DisplayName
		{
			get
			{
				return PurgeOlderThanResources.ResourceManager.GetString("Fourteen_DisplayName", PurgeOlderThanResources.resourceCulture);
			}
		}

		internal static string One_DisplayName
		{
			get
			{
				return PurgeOlderThanResources.ResourceManager.GetString("One_DisplayName", PurgeOlderThanResources.resourceCulture);
			}
		}

		internal static string OneYear_DisplayName
		{
			get
			{
				return PurgeOlderThanResources.ResourceManager.GetString("OneYear_DisplayName", PurgeOlderThanResources.resourceCulture);
			}
		}

		internal static string Seven_DisplayName
		{
			get
			{
				return PurgeOlderThanResources.ResourceManager.GetString("Seven_DisplayName", PurgeOlderThanResources.resourceCulture);
			}
		}

		internal static string Sixty_DisplayName
		{
			get
			{
				return PurgeOlderThanResources.ResourceManager.GetString("Sixty_DisplayName", PurgeOlderThanResources.resourceCulture);
			}
		}

		internal static string Thirty_DisplayName
		{
			get
			{
				return PurgeOlderThanResources.ResourceManager.GetString("Thirty_DisplayName", PurgeOlderThanResources.resourceCulture);
			}
		}

		internal PurgeOlderThanResources()
		{
		}
	}
}
