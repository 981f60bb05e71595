// Plain stand-in for the DevExpress WPF utilities namespace (DevExpress.Xpf.Utils, not served), which the
// product imports.
namespace DevExpress.Xpf.Utils
{
	using System;
	using System.Windows;

	/// <summary>
	/// Registers dependency properties.
	/// </summary>
	public static class DependencyPropertyManager
	{
		public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
		{
			return DependencyProperty.Register(name, propertyType, ownerType);
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
		{
			return DependencyProperty.Register(name, propertyType, ownerType, typeMetadata);
		}

		public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
		{
			return DependencyProperty.RegisterAttached(name, propertyType, ownerType, typeMetadata);
		}
	}
}
