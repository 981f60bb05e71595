using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Jam.Diagnostics.Logging;
using System.Windows.Threading;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.DataModel.Utils
{
	/// <summary>
	/// DataOperation provides static methods that assist with operations on SensorData.
	/// </summary>
	public static class DataOperation
	{
		#region Object methods

		/// <summary>
		/// Instantiates-and-returns an instance of type <c>T</c>
		/// </summary>
		/// <param name="pType">Type to instantiate through its parameterless constructor.</param>
		/// <returns></returns>
		public static T InstantiateType <T> (Type pType) where T:class
		{
			// Only a public parameterless constructor is found here; a type with just a non-public
			// or parameterised one throws below.
			ConstructorInfo lCtor = pType.GetConstructor (new Type[0]);

			if (lCtor == null)
				throw new InvalidOperationException (string.Format (CultureInfo.CurrentCulture, Resources.Z0091_NoCtor, pType));

			// The "as" cast yields null rather than throwing when the created object is not a T.
			T lThing = lCtor.Invoke (new object[0]) as T;

			return lThing;
		}

		/// <summary>
		/// Duplciate an object by first instantiating it and then doing a shallow copy of the original object.
		/// </summary>
		/// <typeparam name="T">Object to be duplciated.</typeparam>
		/// <param name="pObj"></param>
		/// <returns></returns>
		public static T DuplicateObject <T> (T pObj) where T:class
		{
			if (pObj == null)
				throw new ArgumentNullException (Resources.Z0083_InvalidArg);
			
			// Instantiates the runtime type, not T, so a derived object duplicates as the derived
			// type and copies all of its fields.
			T lThing = InstantiateType<T> (pObj.GetType ());

			// This overload passes no dispatcher, so any PropertyChanged notifications on the copy
			// are raised on the calling thread.
			ShallowCopyObject (pObj, lThing);

			return lThing;
		}

		/// <summary>
		/// Shallow-copy attributes of <c>pFrom</c> to <c>pTo</c>.
		/// </summary>
		/// <remarks>
		/// The fields copied are those of the type of <c>pTo</c> and all of its ancestors;
		/// delegate fields are not copied.
		/// </remarks>
		/// <typeparam name="T">Type of object whose attributes are being copied.</typeparam>
		/// <param name="pFrom">Object being copied in its entirety.</param>
		/// <param name="pTo">Receptacle/host of <c>pFrom</c>'s attributes.</param>
		public static void ShallowCopyObjectToBaseType <T> (T pFrom, T pTo) where T:class
		{
			if (pFrom == null)
				throw new ArgumentNullException (Resources.Z0084_InvalidArg);
			if (pTo == null)
				throw new ArgumentNullException (Resources.Z0085_InvalidArg);

			// Copying an object onto itself would be a no-op and would lock the same object twice.
			if (object.ReferenceEquals (pTo, pFrom))
				return;
			
			BindingFlags lBindingFlags = BindingFlags.Instance |
				BindingFlags.NonPublic |
				BindingFlags.Public;

			Type lBaseType = pTo.GetType ();

			List<FieldInfo[]> lFieldInfoArrays = new List<FieldInfo[]> ();

			Type lCurrrentAncestor = lBaseType;

			// GetFields does not return private fields declared on base types, so each ancestor is
			// walked to reach them; inherited non-private fields are collected more than once and
			// copied again, which is harmless.
			while (lCurrrentAncestor != null)
			{
				lFieldInfoArrays.Add (lCurrrentAncestor.GetFields (lBindingFlags));

				lCurrrentAncestor = lCurrrentAncestor.BaseType;
			}

			// Locks are taken in argument order, so two threads copying A to B and B to A at once
			// can deadlock.
			lock (pFrom)
			{
				lock (pTo)
				{
					// copy fields
					Type lDelType = typeof(Delegate);
					
					foreach (FieldInfo[] lFromFields in lFieldInfoArrays)
					{
						for (int i = 0; i < lFromFields.Length; i++)
						{
							FieldInfo lToField = lFromFields [i];

							// Only the field type's immediate base type is tested, so event and
							// delegate fields (whose base is MulticastDelegate) keep the
							// destination's own subscribers instead of the source's.
							if (!lDelType.IsAssignableFrom (lToField.FieldType.BaseType))
							{
								// get the from field's value
								// set the to field's value
								object lVal = lToField.GetValue (pFrom);

								lToField.SetValue (pTo, lVal);
							}
						}
					}
				}
			}
		}

	    /// <summary>
	    /// First does a normal shallow copy, then raises the PropertyChanged event of <c>pTo</c> for each property.
	    /// </summary>
	    /// <typeparam name="T"></typeparam>
	    /// <param name="pFrom"></param>
	    /// <param name="pFromType"></param>
	    /// <param name="pTo"></param>
	    /// <param name="pDispatcher"></param>
	    public static void ShallowCopyObject<T> (T pFrom, Type pFromType, T pTo, Dispatcher pDispatcher) where T: class
		{
			#region Pre-condition validation
	
			if (pFrom == null)
				throw new ArgumentNullException (Resources.Z0084_InvalidArg);
			if (pTo == null)
				throw new ArgumentNullException (Resources.Z0085_InvalidArg);

			if (object.ReferenceEquals (pTo, pFrom))
				return;

			// maufacture the appropriate binding flags to get all instance members, public and non-public.
			BindingFlags lBindingFlags = BindingFlags.Instance |
				BindingFlags.NonPublic |
				BindingFlags.Public;

			// Fields are gathered from pFromType, not from pTo's runtime type, so fields that only
			// a more derived destination declares are left untouched.
			Type lBaseType = pFromType;
			Type lDestinationType = pTo.GetType ();

			// pTo must be pFromType or derived from it, otherwise the FieldInfo objects could not
			// be applied to it.
			if (!lBaseType.IsAssignableFrom (lDestinationType))
			    throw new InvalidCastException(string.Format(CultureInfo.CurrentCulture, Resources.Z0083_InvalidCast,
			        lBaseType, pTo.GetType()));
				
			#endregion

			List<FieldInfo[]> lFieldInfoArrays = new List<FieldInfo[]> ();

			Type lCurrrentAncestor = lBaseType;

			// A do-while is used because pFromType itself must always be scanned before its
			// ancestors.
			do
			{
				lFieldInfoArrays.Add (lCurrrentAncestor.GetFields (lBindingFlags));

				lCurrrentAncestor = lCurrrentAncestor.BaseType;
			}
			while (lCurrrentAncestor != null);

			FieldInfo lVal = null;

			// If we need to invoke an event like PropertyChanged to update the UI, that invocation
			// muts occur on the UI thread - else we'll silently fail
			lock (pFrom)
			{
				lock (pTo)
				{
					// copy fields
					Type lDelType = typeof(Delegate);
					
					foreach (FieldInfo[] lFromFields in lFieldInfoArrays)
					{
						for (int i = 0; i < lFromFields.Length; i++)
						{
							FieldInfo lToField = lFromFields [i];

							if (lDelType.IsAssignableFrom (lToField.FieldType.BaseType))
							{
								// The handler is located by its backing field name, so this only
								// works for a field-like event named exactly PropertyChanged.
								if (lToField.Name.Equals ("PropertyChanged"))
								{
									lVal = lToField;
								}
							}
							else
							{
								// get the from field's value
								// set the to field's value
								object lObj = lToField.GetValue (pFrom);

								lToField.SetValue (pTo, lObj);
							}
						}
					}
				}
			}

			// get the event that we must invoke on the UI thread:
			if (lVal == null)
			{
				s_Log.DebugFormat ("No PropertyChanged event on type {0}; not copying event.", lBaseType);
				return;
			}

			// The handler is read from pTo, so the destination's own subscribers are notified, not
			// the source's.
			PropertyChangedEventHandler lEvent = lVal.GetValue(pTo) as PropertyChangedEventHandler;

			if (lEvent == null)
			{
				s_Log.DebugFormat ("PropertyChanged event on object {0} is null; not copying event.", pFrom);
				return;
			}
			
			// raise the changed event once for each property of the base type
			PropertyInfo[] lPropertyInfos = lBaseType.GetProperties(lBindingFlags);

			// One notification is raised per property of pFromType, including non-public ones,
			// each with a null sender.
			foreach (PropertyInfo lInfo in lPropertyInfos)
			{
				// foreach gives each iteration its own lInfo in C# 5 and later, so each delegate
				// captures the right property name.
				PropertyChangedDelegate lDelegate = () => lEvent (null, new PropertyChangedEventArgs (lInfo.Name));

				// Dispatcher.Invoke is synchronous, so each handler has run on the UI thread
				// before the next property is signalled.
				if (pDispatcher != null)
				{
					// invoke on the UI thread to avoid cross-thread manipulation errors.
					pDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Delegate)lDelegate);
				}
				else
				{
					lDelegate();
				}
			}
		}

	    /// <summary>
	    /// Does a shallow copy of pFrom to pTo and invokes any PropertyChanged events on the object.
	    /// </summary>
	    /// <typeparam name="T"></typeparam>
	    /// <param name="pFrom"></param>
	    /// <param name="pTo"></param>
	    /// <param name="pDispatcher"></param>
	    public static void ShallowCopyObject <T> (T pFrom, T pTo, Dispatcher pDispatcher) where T:class
		{
			// Throws NullReferenceException rather than ArgumentNullException when pFrom is null,
			// because GetType is called before validation.
			ShallowCopyObject<T> (pFrom, pFrom.GetType (), pTo, pDispatcher);
		}

	    /// <summary>
	    /// Does a shallow copy of pFrom to pTo, invoking any PropertyChanged events on the calling thread.
	    /// </summary>
	    /// <typeparam name="T"></typeparam>
	    /// <param name="pFrom"></param>
	    /// <param name="pTo"></param>
	    public static void ShallowCopyObject <T> (T pFrom, T pTo) where T:class
		{
			ShallowCopyObject<T> (pFrom, pTo, (Dispatcher)null);
		}
		
		#endregion

		private delegate void PropertyChangedDelegate ();

		static ILog s_Log = LogManager.GetLogger(typeof (DataOperation));
	}
}
