namespace Cysaren.ServerSentinel.Sensors
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class IsolationLevelResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal IsolationLevelResources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.IsolationLevelResources", typeof(IsolationLevelResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static string ChaosDisplayName {
			get {
				return ResourceManager.GetString("ChaosDisplayName", resourceCulture);
			}
		}

		internal static string ReadCommittedDisplayName {
			get {
				return ResourceManager.GetString("ReadCommittedDisplayName", resourceCulture);
			}
		}

		internal static string ReadUncommittedDisplayName {
			get {
				return ResourceManager.GetString("ReadUncommittedDisplayName", resourceCulture);
			}
		}

		internal static string RepeatableReadDisplayName {
			get {
				return ResourceManager.GetString("RepeatableReadDisplayName", resourceCulture);
			}
		}

		internal static string SerializableDisplayName {
			get {
				return ResourceManager.GetString("SerializableDisplayName", resourceCulture);
			}
		}

		internal static string SnapshotDisplayName {
			get {
				return ResourceManager.GetString("SnapshotDisplayName", resourceCulture);
			}
		}

		internal static string UnspecifiedDisplayName {
			get {
				return ResourceManager.GetString("UnspecifiedDisplayName", resourceCulture);
			}
		}
	}
}
