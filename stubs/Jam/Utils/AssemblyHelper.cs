// Stand-in for the maker's framework, Jam.Utils.AssemblyHelper.
using System.Reflection;

namespace Jam.Utils
{
	/// <summary>
	/// The descriptive attributes of the entry assembly.
	/// </summary>
	public static class AssemblyHelper
	{
		/// <summary>The company (AssemblyCompany, else the product).</summary>
		public static string Company
		{
			get { return JamUtilsCore.CoreObject.Company; }
		}

		/// <summary>The product (AssemblyProduct, else the assembly name).</summary>
		public static string Product
		{
			get { return JamUtilsCore.CoreObject.Product; }
		}

		/// <summary>The title (AssemblyTitle, else the product).</summary>
		public static string Title
		{
			get
			{
				Assembly lEntry = Assembly.GetEntryAssembly();
				var lTitle = lEntry == null ? null : lEntry.GetCustomAttribute<AssemblyTitleAttribute>();
				return lTitle != null && !string.IsNullOrEmpty(lTitle.Title) ? lTitle.Title : Product;
			}
		}
	}
}
