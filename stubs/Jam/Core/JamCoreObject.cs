// Stand-in for the maker's framework: the product description behind Jam.JamUtilsCore.CoreObject,
// read from the attributes of the entry assembly.
using System;
using System.Linq;
using System.Reflection;
using Jam.Security;

namespace Jam
{
	/// <summary>
	/// The product the running exe belongs to, as its entry assembly describes it.
	/// </summary>
	public sealed class JamCoreObject
	{
		private readonly Assembly mAssembly;

		internal JamCoreObject()
		{
			mAssembly = Assembly.GetEntryAssembly() ?? typeof(JamCoreObject).Assembly;
		}

		/// <summary>
		/// The product name (AssemblyProduct, else the assembly name).
		/// </summary>
		public string Product
		{
			get
			{
				var lAttribute = mAssembly.GetCustomAttribute<AssemblyProductAttribute>();
				return lAttribute != null && !string.IsNullOrEmpty(lAttribute.Product) ? lAttribute.Product : mAssembly.GetName().Name;
			}
		}

		/// <summary>
		/// The company (AssemblyCompany, else the product name).
		/// </summary>
		public string Company
		{
			get
			{
				var lAttribute = mAssembly.GetCustomAttribute<AssemblyCompanyAttribute>();
				return lAttribute != null && !string.IsNullOrEmpty(lAttribute.Company) ? lAttribute.Company : Product;
			}
		}

		/// <summary>
		/// The version of the entry assembly.
		/// </summary>
		public Version Version
		{
			get { return mAssembly.GetName().Version; }
		}

		/// <summary>
		/// The mail address for error reports, from the entry assembly's metadata "ProductMailAddress"; empty when none is given.
		/// </summary>
		public string ProductMailAddress
		{
			get
			{
				AssemblyMetadataAttribute lAttribute = mAssembly.GetCustomAttributes<AssemblyMetadataAttribute>()
					.FirstOrDefault(a => a.Key == "ProductMailAddress");
				return lAttribute != null ? lAttribute.Value ?? string.Empty : string.Empty;
			}
		}

		/// <summary>
		/// Full when a valid licence key is installed, else Demo.
		/// </summary>
		public ProductType ProductType
		{
			get { return Armadillo.Instance.IsValidKeyInstalled() ? ProductType.Full : ProductType.Demo; }
		}
	}
}
