// Stand-in for the maker's framework (Jam.ComponentModel): only the members the product calls.
using System;
using System.ComponentModel;
using System.Reflection;
using Jam.ResourceUtils;

namespace Jam.ComponentModel
{
	/// <summary>
	/// Wraps a property descriptor and shows the display name and description that the registered
	/// resource mappings give the property of the owner type; otherwise those of the wrapped descriptor.
	/// </summary>
	public class ResourceAwarePropertyDescriptor : PropertyDescriptor
	{
		#region Fields

		private readonly PropertyDescriptor mInner;
		private readonly Type mOwnerType;

		#endregion

		#region Construction

		/// <summary>
		/// Wraps <paramref name="pPropertyDescriptor"/>, a property of <paramref name="pOwnerType"/>.
		/// </summary>
		public ResourceAwarePropertyDescriptor(PropertyDescriptor pPropertyDescriptor, Type pOwnerType)
			: base(pPropertyDescriptor)
		{
			mInner = pPropertyDescriptor ?? throw new ArgumentNullException(nameof(pPropertyDescriptor));
			mOwnerType = pOwnerType ?? pPropertyDescriptor.ComponentType;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type the property is shown for.
		/// </summary>
		public Type OwnerType
		{
			get { return mOwnerType; }
		}

		/// <inheritdoc />
		public override Type ComponentType
		{
			get { return mInner.ComponentType; }
		}

		/// <inheritdoc />
		public override bool IsReadOnly
		{
			get { return mInner.IsReadOnly; }
		}

		/// <inheritdoc />
		public override Type PropertyType
		{
			get { return mInner.PropertyType; }
		}

		/// <inheritdoc />
		public override TypeConverter Converter
		{
			get { return mInner.Converter; }
		}

		/// <summary>
		/// Gets the registered display name of the property, else that of the wrapped descriptor.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				PropertyInfo lProperty = FindProperty();
				string lResult = lProperty == null ? null : ResourceProvider.DefaultInstance.GetDisplayName(lProperty);
				return string.IsNullOrEmpty(lResult) ? mInner.DisplayName : lResult;
			}
		}

		/// <summary>
		/// Gets the registered description of the property, else that of the wrapped descriptor.
		/// </summary>
		public override string Description
		{
			get
			{
				PropertyInfo lProperty = FindProperty();
				string lResult = lProperty == null ? null : ResourceProvider.DefaultInstance.GetDescription(lProperty);
				return string.IsNullOrEmpty(lResult) ? mInner.Description : lResult;
			}
		}

		/// <inheritdoc />
		public override string Category
		{
			get { return mInner.Category; }
		}

		#endregion

		#region Methods

		/// <inheritdoc />
		public override bool CanResetValue(object pComponent)
		{
			return mInner.CanResetValue(pComponent);
		}

		/// <inheritdoc />
		public override object GetValue(object pComponent)
		{
			return mInner.GetValue(pComponent);
		}

		/// <inheritdoc />
		public override void ResetValue(object pComponent)
		{
			mInner.ResetValue(pComponent);
		}

		/// <inheritdoc />
		public override void SetValue(object pComponent, object pValue)
		{
			mInner.SetValue(pComponent, pValue);
		}

		/// <inheritdoc />
		public override bool ShouldSerializeValue(object pComponent)
		{
			return mInner.ShouldSerializeValue(pComponent);
		}

		/// <summary>
		/// Finds the property of the owner type behind the descriptor; the most derived one when a property is hidden by a new one.
		/// </summary>
		private PropertyInfo FindProperty()
		{
			for (Type lType = mOwnerType; lType != null; lType = lType.BaseType)
			{
				PropertyInfo lProperty = lType.GetProperty(Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (lProperty != null)
					return mOwnerType.GetProperty(Name, BindingFlags.Public | BindingFlags.Instance, null, lProperty.PropertyType, Type.EmptyTypes, null) ?? lProperty;
			}
			return null;
		}

		#endregion
	}
}
