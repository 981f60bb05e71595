// Stand-in for BrightIdeasSoftware.TypedObjectListView<T> (ObjectListView is not served): a typed view on
// an ObjectListView whose rows are all of type T.
using System;
using System.Reflection;

namespace BrightIdeasSoftware
{
	/// <summary>
	/// A view on an <see cref="ObjectListView"/> whose row objects are all <typeparamref name="T"/>.
	/// </summary>
	public class TypedObjectListView<T> where T : class
	{
		#region Fields

		private readonly ObjectListView mListView;

		#endregion

		#region Constructor

		public TypedObjectListView(ObjectListView pListView)
		{
			if (pListView == null)
				throw new ArgumentNullException("pListView");
			mListView = pListView;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gives every column of the list (AllColumns) that has an AspectName and no AspectGetter a getter
		/// that reads that property path of <typeparamref name="T"/> directly, found once instead of per row.
		/// A column whose AspectName names no property of <typeparamref name="T"/> is left as it is.
		/// </summary>
		public void GenerateAspectGetters()
		{
			foreach (OLVColumn lColumn in mListView.AllColumns)
			{
				if (lColumn.AspectGetter != null || string.IsNullOrEmpty(lColumn.AspectName))
					continue;
				AspectGetterDelegate lGetter = CreateGetter(lColumn.AspectName);
				if (lGetter != null)
					lColumn.AspectGetter = lGetter;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// A getter for the property path <paramref name="pAspectName"/> of <typeparamref name="T"/>, or null
		/// when a part of it is no public instance property. A null on the way gives null.
		/// </summary>
		private static AspectGetterDelegate CreateGetter(string pAspectName)
		{
			string[] lParts = pAspectName.Split('.');
			PropertyInfo[] lProperties = new PropertyInfo[lParts.Length];
			Type lType = typeof(T);
			for (int i = 0; i < lParts.Length; i++)
			{
				lProperties[i] = lType.GetProperty(lParts[i], BindingFlags.Public | BindingFlags.Instance);
				if (lProperties[i] == null || lProperties[i].GetIndexParameters().Length > 0)
					return null;
				lType = lProperties[i].PropertyType;
			}

			return delegate(object rowObject)
			{
				object lValue = rowObject as T;
				foreach (PropertyInfo lProperty in lProperties)
				{
					if (lValue == null)
						return null;
					lValue = lProperty.GetValue(lValue, null);
				}
				return lValue;
			};
		}

		#endregion
	}
}
