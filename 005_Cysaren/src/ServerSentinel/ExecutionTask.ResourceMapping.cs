using System.CodeDom.Compiler;
using System.ComponentModel;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel
{
	public class ExecutionTaskResourceMapping : ResourceMapping<ExecutionTask>
	{
		public ExecutionTaskResourceMapping()
			: base()
		{
			Member(obj => obj.Name, x => { x.DisplayName = ExecutionTaskResources.Property_Name_DisplayName; x.Description = ExecutionTaskResources.Property_Name_Description; });
		}
	}



	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	public class ExecutionTaskResources
	{
		private static global::System.Resources.ResourceManager _resourceMan;
		private static global::System.Globalization.CultureInfo _resourceCulture;



		internal ExecutionTaskResources()
		{
		}



		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				global::System.Resources.ResourceManager temp = _resourceMan;
				if (ReferenceEquals(temp, null))
				{
					temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.ExecutionTaskResources", typeof(ExecutionTaskResources).Assembly);
					_resourceMan = temp;
				}
				return _resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture
		{
			get => _resourceCulture;
			set => _resourceCulture = value;
		}



		public static string Property_Name_Description { get { return ResourceManager.GetString("Property_Name_Description", _resourceCulture); } }
		public static string Property_Name_DisplayName { get { return ResourceManager.GetString("Property_Name_DisplayName", _resourceCulture); } }
	}
}
