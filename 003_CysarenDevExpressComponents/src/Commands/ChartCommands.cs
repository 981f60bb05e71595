/*
 * Attaches four routed commands to every ChartControl: copy to clipboard, export, print and zoom.
 * The static constructor creates them once and binds them at class level. Copy, export and print
 * are enabled only while the chart's DataSource is a non-empty enumerable. Zoom checks whether any
 * pane can zoom. Export turns the requested formats into save-dialog filters and maps the chosen
 * filter back to one format. Zoom and its check reach non-public Pane members through lazily
 * resolved reflection. They assume the diagram is an XYDiagram2D.
 */
namespace Cysaren.DevExpressComponents.Commands
{
	using DevExpress.Charts.Native;
	using DevExpress.Xpf.Charts;
	using DevExpress.Xpf.Printing;
	using ExtensionMethods;
	using Jam.IO;
	using Microsoft.Win32;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Input;
	using ImageExportOptions = DevExpress.XtraPrinting.ImageExportOptions;
	public static class ChartCommands
	{
		/// <summary>
		/// Export looks up each requested format here by indexer, so a format without an entry
		/// throws KeyNotFoundException before any dialog opens.
		/// </summary>
		private static readonly IDictionary<ChartExportFormats, FileFilters> Filters = new Dictionary<ChartExportFormats, FileFilters>
		{
			{ ChartExportFormats.HTML, FileFilters.HTML },
			{ ChartExportFormats.MHT, FileFilters.MHT },
			{ ChartExportFormats.PDF, FileFilters.PDF },
			{ ChartExportFormats.RTF, FileFilters.RTF },
			{ ChartExportFormats.XLS, FileFilters.XLS },
			{ ChartExportFormats.XLSX, FileFilters.XLSX },
			{ ChartExportFormats.XPS, FileFilters.XPS },
			{ ChartExportFormats.BMP, FileFilters.BMP },
			{ ChartExportFormats.EMF, FileFilters.EMF },
			{ ChartExportFormats.GIF, FileFilters.GIF },
			{ ChartExportFormats.ICO, FileFilters.ICO },
			{ ChartExportFormats.JPEG, FileFilters.JPEG },
			{ ChartExportFormats.PNG, FileFilters.PNG },
			{ ChartExportFormats.TIFF, FileFilters.TIFF },
			{ ChartExportFormats.WMF, FileFilters.WMF }
		};

		private static readonly RoutedCommand copyToClipboardCommand;

		private static readonly RoutedCommand exportCommand;

		private static readonly RoutedCommand printCommand;

		private static readonly RoutedCommand zoomCommand;

		/// <summary>
		/// Marks a chart whose BoundDataChanged and diagram Zoom events are already hooked, so
		/// CanZoom, which runs on every requery, adds those handlers only once per chart.
		/// </summary>
		private static readonly DependencyProperty isAxisScaleChangedRegisteredProperty;

		/// <summary>
		/// Resolved on first Value access; if Pane lacks the non-public member, that access throws
		/// MemberAccessException from GetMethodInfo or GetMemberInfo.
		/// </summary>
		private static readonly Lazy<MethodInfo> getPaneAxesContainerMethod;

		private static readonly Lazy<PropertyInfo> viewportProperty;

		public static RoutedCommand CopyToClipboardCommand { get { return ChartCommands.copyToClipboardCommand; } }

		public static RoutedCommand ExportCommand { get { return ChartCommands.exportCommand; } }

		public static RoutedCommand PrintCommand { get { return ChartCommands.printCommand; } }

		public static RoutedCommand ZoomCommand { get { return ChartCommands.zoomCommand; } }

		static ChartCommands()
		{
			viewportProperty = new Lazy<PropertyInfo>(() => ChartCommands.GetMemberInfo<Pane>("Viewport"));
			copyToClipboardCommand = new RoutedCommand("ChartControlCopyToClipboardCommand", typeof(ChartCommands));
			exportCommand = new RoutedCommand("ChartControlExportCommand", typeof(ChartCommands));
			printCommand = new RoutedCommand("ChartControlPrintCommand", typeof(ChartCommands));
			zoomCommand = new RoutedCommand("ChartControlZoomCommand", typeof(ChartCommands));
			getPaneAxesContainerMethod = new Lazy<MethodInfo>(() => ChartCommands.GetMethodInfo<Pane>("GetPaneAxesContainer"));
			isAxisScaleChangedRegisteredProperty = DependencyProperty.RegisterAttached("IsAxisScaleChangedRegistered", typeof(Boolean), typeof(ChartCommands));
			Type controlType = typeof(ChartControl);
			// Class bindings cover every ChartControl instance, so the sender is always cast to
			// ChartControl. The export parameter must unbox to ChartExportFormats and the zoom
			// parameter must be a ZoomOptions, otherwise the handlers throw.
			CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(copyToClipboardCommand, (s, e) => ChartCommands.CopyToClipboard((ChartControl)s), (s, e) => e.CanExecute = ChartCommands.IsDataSourceNotEmpty((ChartControl)s)));
			CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(exportCommand, (s, e) => ChartCommands.Export((ChartControl)s, (ChartExportFormats)e.Parameter), (s, e) => e.CanExecute = ChartCommands.IsDataSourceNotEmpty((ChartControl)s)));
			CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(printCommand, (s, e) => ChartCommands.Print((ChartControl)s), (s, e) => e.CanExecute = ChartCommands.IsDataSourceNotEmpty((ChartControl)s)));
			CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(zoomCommand, (s, e) => ChartCommands.Zoom((ChartControl)s, (ZoomOptions)e.Parameter), (s, e) => e.CanExecute = ChartCommands.CanZoom((ChartControl)s, (ZoomOptions)e.Parameter)));
		}

		private static void CopyToClipboard(ChartControl e)
		{
			// The chart is rendered as BMP into memory and rewound to position 0 so the decoder
			// reads from the start. OnLoad decodes fully inside EndInit, which lets the stream be
			// disposed when the using block ends. The frozen image no longer depends on it.
			using (var stream = new MemoryStream())
			{
				e.ExportToImage(stream, new ImageExportOptions(ImageFormat.Bmp));
				stream.Position = 0L;
				var image = new System.Windows.Media.Imaging.BitmapImage();
				image.BeginInit();
				image.StreamSource = stream;
				image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
				image.EndInit();
				image.Freeze();
				Clipboard.SetImage(image);
			}
		}

		private static bool IsDataSourceNotEmpty(ChartControl e)
		{
			var value = e.DataSource as IEnumerable;
			// A null or non-enumerable DataSource yields false, which disables copy, export and
			// print.
			return value != null && value.Any();
		}

		private static void Export(ChartControl e, ChartExportFormats formats)
		{
			var filters = formats.ToList<ChartExportFormats>().ToDictionary(f => f, f => Filters[f].GetFilterString());
			// Filters are joined with "|" in dictionary order, and FilterIndex is 1-based. For
			// example, requesting PDF and PNG and picking the second filter gives FilterIndex 2,
			// so Keys[1] is PNG. This relies on Keys and Values enumerating in the same order.
			var filter = filters.Values.ToString("|");
			// The default file name is the current local time. A cancelled dialog returns false
			// and nothing is exported.
			var dialog = new SaveFileDialog { Filter = filter, FileName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.CurrentCulture) };
			if (dialog.ShowDialog() != false)
			{
				var fileName = dialog.FileName;
				var format = filters.Keys.ToList()[dialog.FilterIndex - 1];
				ChartCommands.Export(e, fileName, format);
			}
		}

		private static void Export(ChartControl e, string fileName, ChartExportFormats format)
		{
			// Any value without a case here, such as a combined flags value, passes through
			// without writing a file.
			switch (format)
			{
				case ChartExportFormats.HTML: e.ExportToHtml(fileName); break;
				case ChartExportFormats.MHT: e.ExportToMht(fileName); break;
				case ChartExportFormats.PDF: e.ExportToPdf(fileName); break;
				case ChartExportFormats.RTF: e.ExportToRtf(fileName); break;
				case ChartExportFormats.XLS: e.ExportToXls(fileName); break;
				case ChartExportFormats.XLSX: e.ExportToXlsx(fileName); break;
				case ChartExportFormats.XPS: e.ExportToXps(fileName); break;
				case ChartExportFormats.BMP: e.ExportToImage(fileName, new ImageExportOptions(ImageFormat.Bmp)); break;
				case ChartExportFormats.EMF: e.ExportToImage(fileName, new ImageExportOptions(ImageFormat.Emf)); break;
				case ChartExportFormats.GIF: e.ExportToImage(fileName, new ImageExportOptions(ImageFormat.Gif)); break;
				case ChartExportFormats.ICO: e.ExportToImage(fileName, new ImageExportOptions(ImageFormat.Icon)); break;
				case ChartExportFormats.JPEG: e.ExportToImage(fileName, new ImageExportOptions(ImageFormat.Jpeg)); break;
				case ChartExportFormats.PNG: e.ExportToImage(fileName, new ImageExportOptions(ImageFormat.Png)); break;
				case ChartExportFormats.TIFF: e.ExportToImage(fileName, new ImageExportOptions(ImageFormat.Tiff)); break;
				case ChartExportFormats.WMF: e.ExportToImage(fileName, new ImageExportOptions(ImageFormat.Wmf)); break;
			}
		}

		private static PropertyInfo GetMemberInfo<T>(string name)
		{
			// Only non-public instance properties are searched, so a public property of that name
			// is not found and causes the exception.
			PropertyInfo memberInfo = typeof(T).GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic);
			if (memberInfo == null)
				throw new MemberAccessException(String.Format(CultureInfo.InvariantCulture, "Property '{0}.{1}' not found.", typeof(T).Name, name));
			return memberInfo;
		}

		private static MethodInfo GetMethodInfo<T>(string name)
		{
			MethodInfo methodInfo = typeof(T).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
			if (methodInfo == null)
				throw new MemberAccessException(String.Format(CultureInfo.InvariantCulture, "Method '{0}.{1}' not found.", typeof(T).Name, name));
			return methodInfo;
		}

		private static void Print(ChartControl e)
		{
			// PrintOptions is replaced on each print so the chart scales proportionally onto the
			// page.
			e.PrintOptions = new ChartPrintOptions { SizeMode = PrintSizeMode.ProportionalZoom };
			var link = new PrintableControlLink(e);
			// The link must outlive this method because PrintAsync finishes later, and
			// OnPrintCompleted disposes it. If setup throws, the handler is detached and the link
			// disposed here before the exception is rethrown.
			try
			{
				link.Landscape = true;
				link.PrintCompleted += ChartCommands.OnPrintCompleted;
				link.PrintAsync();
			}
			catch
			{
				link.PrintCompleted -= ChartCommands.OnPrintCompleted;
				link.Dispose();
				throw;
			}
		}

		private static void OnPrintCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// The handler is detached before disposal so the static method holds no reference to
			// the finished link.
			PrintableControlLink link = (PrintableControlLink)sender;
			link.PrintCompleted -= ChartCommands.OnPrintCompleted;
			link.Dispose();
		}

		private static void Zoom(ChartControl e, ZoomOptions options)
		{
			// The default pane is added without a null check here, unlike in CanZoom.
			XYDiagram2D diagram = (XYDiagram2D)e.Diagram;
			List<Pane> panes = new List<Pane>();
			panes.Add(diagram.DefaultPane);
			if (diagram.Panes != null)
				panes.AddRange(diagram.Panes);
			// Primary axes of panes already zoomed. A later pane sharing either axis is skipped so
			// a shared axis is not zoomed twice.
			HashSet<IAxisData> set = new HashSet<IAxisData>();
			foreach (Pane pane in panes)
			{
				PaneAxesContainer paneAxesContainer = (PaneAxesContainer)getPaneAxesContainerMethod.Value.Invoke(pane, null);
				if (paneAxesContainer == null || set.Contains(paneAxesContainer.PrimaryAxisX) || set.Contains(paneAxesContainer.PrimaryAxisY))
					continue;
				Rect viewport = (Rect)viewportProperty.Value.GetValue(pane, null);
				// Zooming centres on the pane viewport. For example, Left 10, Width 200, Top 0 and
				// Height 101 give (110, 50.5). Math.Round rounds half to even, so the point
				// becomes (110, 50).
				Point point = new Point(viewport.Left + viewport.Width / 2d, viewport.Top + viewport.Height / 2d);
				GPoint2D point2 = new GPoint2D((int)Math.Round(point.X), (int)Math.Round(point.Y));
				// With Percent 20 the factor is 0.8 for zoom in, and zoom out uses 1 / 0.8 = 1.25.
				// With Percent 100 the factor is 0, which makes the zoom-out factor infinite.
				double zoomFactor = (100d - options.Percent) / 100d;
				if (options.Mode == ZoomMode.ZoomIn)
					paneAxesContainer.GetManager().Zoom(point2, zoomFactor, ZoomingKind.ZoomIn, NavigationType.ZoomIn, true);
				else if (options.Mode == ZoomMode.ZoomOut)
					paneAxesContainer.GetManager().Zoom(point2, 1d / zoomFactor, ZoomingKind.ZoomOut, NavigationType.ZoomOut, true);
				else if (options.Mode == ZoomMode.Reset)
					paneAxesContainer.GetManager().ResetZoom();
				// Axes are recorded for every mode, including Reset, so shared axes are also reset
				// only once.
				set.Add(paneAxesContainer.PrimaryAxisX);
				set.Add(paneAxesContainer.PrimaryAxisY);
			}
		}

		private static bool CanZoom(ChartControl e, ZoomOptions options)
		{
			// The hooked events call InvalidateRequerySuggested so CanExecute is re-evaluated
			// after data loads or the user zooms.
			Boolean isAxisScaleChangedRegistered = (Boolean)e.GetValue(isAxisScaleChangedRegisteredProperty);
			if (!isAxisScaleChangedRegistered)
			{
				e.BoundDataChanged += (s, p) => CommandManager.InvalidateRequerySuggested();
				XYDiagram2D diagram = (XYDiagram2D)e.Diagram;
				diagram.Zoom += (s, p) => CommandManager.InvalidateRequerySuggested();
				e.SetValue(isAxisScaleChangedRegisteredProperty, true);
			}
			XYDiagram2D diagram2 = (XYDiagram2D)e.Diagram;
			List<Pane> panes = new List<Pane>();
			if (diagram2.DefaultPane != null)
				panes.Add(diagram2.DefaultPane);
			if (diagram2.Panes != null)
				panes.AddRange(diagram2.Panes);
			// Reset is enabled under the same condition as ZoomOut, when any pane can zoom out.
			// ZoomIn additionally needs at least one series, and any other mode is disabled.
			switch (options.Mode)
			{
				case ZoomMode.Reset:
				case ZoomMode.ZoomOut:
					return panes.Any(p => p.CanZoomOut());
				case ZoomMode.ZoomIn:
					return diagram2.Series.Any() && panes.Any(p => p.CanZoomIn());
				default:
					return false;
			}
		}
	}
}
