// Stand-in for the maker's framework (Jam.ResourceUtils): only the members the product calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Jam.ResourceUtils
{
	/// <summary>
	/// A component that translates enum members for display. Its sources are the assemblies handed
	/// to <see cref="AddResourceSource"/>: their resource mappings are registered with
	/// <see cref="ResourceProvider.DefaultInstance"/>, which answers the translations.
	/// </summary>
	public class RemoteResource : Component
	{
		#region Fields

		private static readonly RemoteResource sDefault = new RemoteResource();

		private readonly List<Assembly> mSources = new List<Assembly>();

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public RemoteResource()
		{
		}

		/// <summary>
		/// Initializes a new instance and adds it to <paramref name="pContainer"/>.
		/// </summary>
		public RemoteResource(IContainer pContainer) : this()
		{
			pContainer?.Add(this);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the instance the application registers its resource sources with.
		/// </summary>
		public static RemoteResource Default
		{
			get { return sDefault; }
		}

		/// <summary>
		/// Gets the assemblies added as resource sources.
		/// </summary>
		[Browsable(false)]
		public IList<Assembly> ResourceSources
		{
			get
			{
				lock (mSources)
					return mSources.ToArray();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds <paramref name="pAssembly"/> as a resource source: its resource mappings are
		/// registered. Adding an assembly twice has no further effect.
		/// </summary>
		public void AddResourceSource(Assembly pAssembly)
		{
			if (pAssembly == null)
				throw new ArgumentNullException(nameof(pAssembly));
			lock (mSources)
			{
				if (mSources.Contains(pAssembly))
					return;
				mSources.Add(pAssembly);
			}
			ResourceProvider.DefaultInstance.RegisterMappings(pAssembly);
		}

		/// <summary>
		/// Returns the display text of the member <paramref name="pMemberName"/> of the enum
		/// <paramref name="pEnumType"/>; the member name itself when it is unknown or has no text.
		/// </summary>
		public string GetEnumTranslation(Type pEnumType, string pMemberName)
		{
			if (pEnumType == null || !pEnumType.IsEnum || string.IsNullOrEmpty(pMemberName))
				return pMemberName;
			Enum lValue;
			try
			{
				lValue = (Enum)Enum.Parse(pEnumType, pMemberName);
			}
			catch (ArgumentException)
			{
				return pMemberName;
			}
			return ResourceProviderExtensions.GetDisplayName(lValue);
		}

		#endregion
	}
}
