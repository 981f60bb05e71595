using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Cysaren.ServerSentinel.SNMP
{
	[GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0" )]
	public class MibImportViewResources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal MibImportViewResources()
		{
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public static ResourceManager ResourceManager
		{
			get
			{
				if ( resourceMan == null ) {
					ResourceManager temp = new ResourceManager( StringLookup.anh(31182), typeof( MibImportViewResources ).Assembly );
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

		public static string Button_Add_Content => ResourceManager.GetString( StringLookup.anh(31001), resourceCulture );

		public static string Button_Add_ToolTip => ResourceManager.GetString( StringLookup.anh(30988), resourceCulture );

		public static string Button_Close_Content => ResourceManager.GetString( StringLookup.anh(32411), resourceCulture );

		public static string Button_Close_ToolTip => ResourceManager.GetString( StringLookup.anh(32396), resourceCulture );

		public static string Button_Remove_Content => ResourceManager.GetString( StringLookup.anh(31027), resourceCulture );

		public static string Button_Remove_ToolTip => ResourceManager.GetString( StringLookup.anh(31013), resourceCulture );

		public static string Button_Save_Content => ResourceManager.GetString( StringLookup.anh(32453), resourceCulture );

		public static string Button_Save_ToolTip => ResourceManager.GetString( StringLookup.anh(32489), resourceCulture );

		public static string Notification_AddAlreadyExistsError_Header => ResourceManager.GetString( StringLookup.anh(31055), resourceCulture );

		public static string Notification_AddAlreadyExistsError_Message => ResourceManager.GetString( StringLookup.anh(31077), resourceCulture );

		public static string Notification_ParseError_Header => ResourceManager.GetString( StringLookup.anh(30896), resourceCulture );

		public static string Notification_ParseErrorMissingDefinition_Message => ResourceManager.GetString( StringLookup.anh(30931), resourceCulture );

		public static string Notification_ParseErrorMissingModule_Message => ResourceManager.GetString( StringLookup.anh(30944), resourceCulture );

		public static string Notification_ParseErrorMissingModule2_Message => ResourceManager.GetString( StringLookup.anh(30781), resourceCulture );

		public static string Notificationi_SaveFailed_Header => ResourceManager.GetString( StringLookup.anh(30799), resourceCulture );

		public static string Progress_Save_Header => ResourceManager.GetString( StringLookup.anh(30831), resourceCulture );

		public static string TextBlock_LoadedMibs_Text => ResourceManager.GetString( StringLookup.anh(31632), resourceCulture );

		public static string Window_Title => ResourceManager.GetString( StringLookup.anh(31197), resourceCulture );
	}
}
