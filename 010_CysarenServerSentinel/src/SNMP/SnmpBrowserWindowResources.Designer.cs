using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Cysaren.ServerSentinel.SNMP
{
	[GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0" )]
	public class SnmpBrowserWindowResources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal SnmpBrowserWindowResources()
		{
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public static ResourceManager ResourceManager
		{
			get
			{
				if ( resourceMan == null ) {
					ResourceManager temp = new ResourceManager( StringLookup.anh(32568), typeof( SnmpBrowserWindowResources ).Assembly );
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public static CultureInfo Culture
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

		public static string Button_Cancel_Content => ResourceManager.GetString( StringLookup.anh(32591), resourceCulture );

		public static string Button_Cancel_ToolTip => ResourceManager.GetString( StringLookup.anh(32625), resourceCulture );

		public static string Button_Close_Content => ResourceManager.GetString( StringLookup.anh(32411), resourceCulture );

		public static string Button_Close_ToolTip => ResourceManager.GetString( StringLookup.anh(32396), resourceCulture );

		public static string Button_ManageMibs_Content => ResourceManager.GetString( StringLookup.anh(32433), resourceCulture );

		public static string Button_ManageMibs_ToolTip => ResourceManager.GetString( StringLookup.anh(32479), resourceCulture );

		public static string Button_Save_Content => ResourceManager.GetString( StringLookup.anh(32453), resourceCulture );

		public static string Button_Save_ToolTip => ResourceManager.GetString( StringLookup.anh(32489), resourceCulture );

		public static string Exception_PortOutOfRange => ResourceManager.GetString( StringLookup.anh(32285), resourceCulture );

		public static string Header_Access => ResourceManager.GetString( StringLookup.anh(32314), resourceCulture );

		public static string Header_Caption => ResourceManager.GetString( StringLookup.anh(32308), resourceCulture );

		public static string Header_Data => ResourceManager.GetString( StringLookup.anh(32295), resourceCulture );

		public static string Header_Datatype => ResourceManager.GetString( StringLookup.anh(32339), resourceCulture );

		public static string Header_Description => ResourceManager.GetString( StringLookup.anh(32323), resourceCulture );

		public static string Header_Name => ResourceManager.GetString( StringLookup.anh(32374), resourceCulture );

		public static string Header_Oid => ResourceManager.GetString( StringLookup.anh(32354), resourceCulture );

		public static string TextBlock_Description_Text => ResourceManager.GetString( StringLookup.anh(31129), resourceCulture );

		public static string WaitIndicator_Loading => ResourceManager.GetString( StringLookup.anh(31108), resourceCulture );

		public static string WaitIndicator_Oids => ResourceManager.GetString( StringLookup.anh(31150), resourceCulture );

		public static string Window_Title => ResourceManager.GetString( StringLookup.anh(31197), resourceCulture );
	}
}
