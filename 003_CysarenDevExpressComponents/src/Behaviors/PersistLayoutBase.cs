/*
 * Base behavior that saves and restores an element's layout, either in a file named by LayoutPath
 * or in the bound Layout string. _LayoutLoadedState records which of the two properties was set
 * first, and the change callbacks throw if the other one is set afterwards. If neither is set, the
 * state stays Uninitialized and both saving and restoring do nothing. Restoring happens once, on
 * the element's first Loaded. After that, DataContextChanged and the parent window's Closing
 * trigger saving. Subclasses supply the actual stream and XML serialization through the four
 * abstract methods.
 */
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.IO;
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Grid;
using Jam;
using System.ComponentModel;
using System.Xml;

namespace Cysaren.DevExpressComponents.Behaviors
{
	public abstract class PersistLayoutBase<T> : Behavior<T>
		where T : FrameworkElement
	{
		private static readonly ILog Log = LogManager.GetLogger<PersistLayoutBase<T>>();

		private enum LayoutLoadedState
		{
			Uninitialized,
			File,
			Layout
		}

		/// <summary>
		/// Defaults to Uninitialized and is changed only by the two property-changed callbacks.
		/// </summary>
		private LayoutLoadedState _LayoutLoadedState;

		/// <summary>
		/// Two-way by default with a PropertyChanged trigger, so the text written by
		/// PersistLayoutToDependencyProperty reaches the binding source at once.
		/// </summary>
		public static readonly DependencyProperty LayoutProperty = DependencyProperty.Register("Layout", typeof(string), typeof(PersistLayoutBase<T>)
			, new FrameworkPropertyMetadata(null)
			{
				BindsTwoWayByDefault = true
				, DefaultUpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
				, PropertyChangedCallback = (_, __) => OnLayoutPropertyChanged(_, __)
			});

		public static readonly DependencyProperty LayoutPathProperty = DependencyProperty.Register("LayoutPath", typeof(string), typeof(PersistLayoutBase<T>)
			, new PropertyMetadata(null, OnLayoutPathPropertyChanged));

		/// <summary>
		/// A relative path is resolved under the product's ApplicationData folder; for example
		/// "grid.xml" becomes that folder plus "grid.xml". Rooted and null paths are returned
		/// unchanged.
		/// </summary>
		private string GrabLayoutPath
		{
			get
			{
				var lPath = LayoutPath;

				if (lPath != null && Path.IsPathRooted(lPath) == false)
				{
					return Path.Combine(Paths.GetProductPath(Environment.SpecialFolder.ApplicationData), lPath);
				}

				return lPath;
			}
		}

		#region DependencyProperty implementation

		public string Layout
		{
			get
			{
				return (string)GetValue(LayoutProperty);
			}

			set
			{
				SetValue(LayoutProperty, value);
			}
		}

		public string LayoutPath
		{
			get
			{
				return (string)GetValue(LayoutPathProperty);
			}

			set
			{
				SetValue(LayoutPathProperty, value);
			}
		}

		#endregion DependencyProperty implementation

		#region Save/Restore Layout

		protected override void OnAttached()
		{
			// Only throws when both values are non-empty at attach time; conflicts set later are
			// caught by the change callbacks.
			if (string.IsNullOrEmpty(Layout) == false
				&& string.IsNullOrEmpty(LayoutPath) == false)
			{
				throw new InvalidOperationException("Layout and LayoutPath property cannot be used together.");
			}

			AssociatedObject.Loaded += AssociatedObjectOnLoaded;

			base.OnAttached();
		}

		private void AssociatedObjectOnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			// Unhooked first, so a later reload of the element does not restore again.
			AssociatedObject.Loaded -= AssociatedObjectOnLoaded;

			this.Restore();

			this.AssociatedObject.DataContextChanged += OnDataContextChanged;

			// Throws when the element is not hosted in a Window; this happens after Restore has
			// already run.
			var window = Window.GetWindow(this.AssociatedObject);
			if (window == null)
				throw new InvalidOperationException("Could not get parent window of grid control.");

			window.Closing += WindowOnClosing;
		}

		#region DependencyProperty events

		private static void OnLayoutPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var thiz = (PersistLayoutBase<T>)dependencyObject;

			// Setting Layout again while already in Layout mode is allowed; the save path
			// re-enters this callback when it writes Layout.
			if (thiz._LayoutLoadedState == LayoutLoadedState.File)
			{
				throw new InvalidOperationException("LayoutPath and Layout property cannot be used together.");
			}

			thiz._LayoutLoadedState = LayoutLoadedState.Layout;
		}

		private static void OnLayoutPathPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var thiz = (PersistLayoutBase<T>)dependencyObject;

			if (thiz._LayoutLoadedState == LayoutLoadedState.Layout)
			{
				throw new InvalidOperationException("LayoutPath and Layout property cannot be used together.");
			}

			thiz._LayoutLoadedState = LayoutLoadedState.File;
		}

		#endregion DependencyProperty events

		#region Persist Layout

		protected void Persist()
		{
			// Uninitialized falls through, so nothing is saved.
			switch (_LayoutLoadedState)
			{
				case LayoutLoadedState.File:
					PersistLayoutToFile();
					break;
				case LayoutLoadedState.Layout:
					PersistLayoutToDependencyProperty();
					break;
			}
		}

		private void PersistLayoutToFile()
		{
			// Stamps the core application version on the element before serializing it.
			DXSerializer.SetLayoutVersion(AssociatedObject, JamUtilsCore.CoreObject.Version.ToString());

			SaveLayoutToXml(GrabLayoutPath);
		}

		private void PersistLayoutToDependencyProperty()
		{
			DXSerializer.SetLayoutVersion(AssociatedObject, JamUtilsCore.CoreObject.Version.ToString());

			using (var lMemoryStream = new MemoryStream())
			{
				SaveLayoutToStream(lMemoryStream);

				// Rewinds the stream so the reader starts at the first saved byte.
				lMemoryStream.Position = 0;

				using (var lStreamReader = new StreamReader(lMemoryStream, Encoding.UTF8))
				{
					Layout = lStreamReader.ReadToEnd();
				}
			}
		}

		#endregion Persist Layout

		#region Restore Layout

		protected void Restore()
		{
			switch (_LayoutLoadedState)
			{
				case LayoutLoadedState.File:
					RestoreLayoutFromFile();
					break;
				case LayoutLoadedState.Layout:
					RestoreLayoutFromDependencyProperty();
					break;
			}
		}

		private void RestoreLayoutFromFile()
		{
			var lFileNameWithoutExtension = default(string);
			var lNewFileName = default(string);

			// A missing file leaves the default layout in place.
			if (File.Exists(GrabLayoutPath) == false)
			{
				return;
			}

			// Only XmlException is handled here; any other exception from the subclass propagates.
			try
			{
				RestoreLayoutFromXml(GrabLayoutPath);
			}
			catch (XmlException ex)
			{
				lFileNameWithoutExtension = Path.GetFileNameWithoutExtension(GrabLayoutPath);

				// The broken file keeps its directory and extension; for example "grid.xml"
				// becomes "grid_<sortable time without colons>_broken.xml".
				lFileNameWithoutExtension = lFileNameWithoutExtension + "_" + DateTime.Now.ToSortableString().Replace(":", string.Empty);

				lFileNameWithoutExtension = lFileNameWithoutExtension + "_broken" + Path.GetExtension(GrabLayoutPath);

				lNewFileName = Path.Combine(Path.GetDirectoryName(GrabLayoutPath), lFileNameWithoutExtension);

				File.Move(GrabLayoutPath, lNewFileName);

				// The warning names only the new file name, not its full path.
				Log.WarnFormat("Error while loading the layout configuration. Broken config has been renamed to '{0}'. Will continue with default layout.", ex, lFileNameWithoutExtension);
			}
		}

		private void RestoreLayoutFromDependencyProperty()
		{
			// A null or empty Layout leaves the current layout as it is.
			if (string.IsNullOrEmpty(Layout) == true)
				return;

			using (var lMemoryStream = new MemoryStream())
			{
				// AutoFlush pushes the text into the memory stream before it is rewound and read.
				using (var lStreamWriter = new StreamWriter(lMemoryStream, Encoding.UTF8) { AutoFlush = true })
				{
					lStreamWriter.Write(Layout);

					lMemoryStream.Position = 0;

					RestoreLayoutFromStream(lMemoryStream);
				}
			}
		}

		#endregion Restore Layout

		#endregion Save/Restore Layout

		#region EventHandlers

		/// <summary>
		/// Saves to the layout file on every data context change, so the layout is kept before the
		/// grid's content is replaced; the bound Layout text already points at the new source here.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// In Layout mode nothing is saved on a data context change; only window closing saves.
			if (_LayoutLoadedState == LayoutLoadedState.Layout)
				return;

			Persist();
		}

		private void WindowOnClosing(object sender, CancelEventArgs e)
		{
			Persist();
		}

		#endregion EventHandlers

		#region Abstract methods

		/// <summary>
		/// Subclass reads a layout from the stream positioned at its start.
		/// </summary>
		protected abstract void RestoreLayoutFromStream(Stream pStream);

		protected abstract void RestoreLayoutFromXml(string pPath);

		/// <summary>
		/// Subclass writes the layout into the stream; the caller rewinds it afterwards.
		/// </summary>
		protected abstract void SaveLayoutToStream(Stream pStream);

		protected abstract void SaveLayoutToXml(string pPath);

		#endregion Abstract methods
	}
}
