using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Cysaren.ServerSentinel.SNMP.Enum
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	internal class SnmpProtocolVersionResources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal SnmpProtocolVersionResources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					ResourceManager temp = new ResourceManager(StringLookup.Get(19513), typeof(SnmpProtocolVersionResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string Version1DisplayName
		{
			get { return ResourceManager.GetString(StringLookup.Get(19527), resourceCulture); }
		}

		internal static string Version2DisplayName
		{
			get { return ResourceManager.GetString(StringLookup.Get(19560), resourceCulture); }
		}

		internal static string Version3DisplayName
		{
			get { return ResourceManager.GetString(StringLookup.Get(20381), resourceCulture); }
		}
	}
}
