// Stand-in for the maker's framework (Jam.ComponentModel): only the members the product calls.
using System;
using System.ComponentModel;

namespace Jam.ComponentModel
{
	/// <summary>
	/// Describes one object for a property grid: its properties come wrapped in
	/// <see cref="ResourceAwarePropertyDescriptor"/>, so they show the display names and descriptions
	/// of the registered resource mappings. Everything else is the object's own description.
	/// </summary>
	public class ResourceAwareTypeDescriptor : CustomTypeDescriptor
	{
		#region Fields

		private readonly object mInstance;

		#endregion

		#region Construction

		/// <summary>
		/// Describes <paramref name="pInstance"/>.
		/// </summary>
		public ResourceAwareTypeDescriptor(object pInstance)
		{
			mInstance = pInstance ?? throw new ArgumentNullException(nameof(pInstance));
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the described object.
		/// </summary>
		public object Instance
		{
			get { return mInstance; }
		}

		#endregion

		#region ICustomTypeDescriptor

		/// <inheritdoc />
		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		/// <summary>
		/// Returns the object's properties (filtered by <paramref name="pAttributes"/>), each wrapped in a <see cref="ResourceAwarePropertyDescriptor"/>.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] pAttributes)
		{
			PropertyDescriptorCollection lResult = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor lProperty in TypeDescriptor.GetProperties(mInstance, pAttributes, true))
				lResult.Add(new ResourceAwarePropertyDescriptor(lProperty, mInstance.GetType()));
			return lResult;
		}

		/// <inheritdoc />
		public override object GetPropertyOwner(PropertyDescriptor pProperty)
		{
			return mInstance;
		}

		/// <inheritdoc />
		public override AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(mInstance, true);
		}

		/// <inheritdoc />
		public override string GetClassName()
		{
			return TypeDescriptor.GetClassName(mInstance, true);
		}

		/// <inheritdoc />
		public override string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(mInstance, true);
		}

		/// <inheritdoc />
		public override TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(mInstance, true);
		}

		/// <inheritdoc />
		public override EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(mInstance, true);
		}

		/// <inheritdoc />
		public override PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(mInstance, true);
		}

		/// <inheritdoc />
		public override object GetEditor(Type pEditorBaseType)
		{
			return TypeDescriptor.GetEditor(mInstance, pEditorBaseType, true);
		}

		/// <inheritdoc />
		public override EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(mInstance, true);
		}

		/// <inheritdoc />
		public override EventDescriptorCollection GetEvents(Attribute[] pAttributes)
		{
			return TypeDescriptor.GetEvents(mInstance, pAttributes, true);
		}

		#endregion
	}
}
