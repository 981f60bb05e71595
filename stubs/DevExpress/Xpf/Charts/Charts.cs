// Plain stand-in for the DevExpress WPF charts (DevExpress.Xpf.Charts, DevExpress.Xpf.Charts.Native and
// DevExpress.Charts.Native; not served): the chart control, diagram, panes, axes, series and crosshair
// types the product's WPF files and xaml name, enough to compile them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Charts.Native;

namespace DevExpress.Xpf.Charts
{
	#region Chart and diagram

	/// <summary>
	/// Base of the chart elements.
	/// </summary>
	public class ChartElement : Control
	{
	}

	/// <summary>
	/// The chart control.
	/// </summary>
	public class ChartControl : Control
	{
		public static readonly DependencyProperty DiagramProperty =
			DependencyProperty.Register("Diagram", typeof(Diagram), typeof(ChartControl), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty DataSourceProperty =
			DependencyProperty.Register("DataSource", typeof(object), typeof(ChartControl), new FrameworkPropertyMetadata(null));

		public Diagram Diagram
		{
			get { return (Diagram)this.GetValue(DiagramProperty); }
			set { this.SetValue(DiagramProperty, value); }
		}

		public object DataSource
		{
			get { return this.GetValue(DataSourceProperty); }
			set { this.SetValue(DataSourceProperty, value); }
		}

		public Legend Legend { get; set; }

		public ChartPrintOptions PrintOptions { get; set; }

		public event RoutedEventHandler BoundDataChanged;

		public event CustomDrawCrosshairEventHandler CustomDrawCrosshair;

		public void ExportToImage(System.IO.Stream stream, DevExpress.XtraPrinting.ImageExportOptions options)
		{
		}

		public void ExportToImage(string filePath, DevExpress.XtraPrinting.ImageExportOptions options)
		{
		}

		public void ExportToHtml(string filePath)
		{
		}

		public void ExportToMht(string filePath)
		{
		}

		public void ExportToPdf(string filePath)
		{
		}

		public void ExportToRtf(string filePath)
		{
		}

		public void ExportToXls(string filePath)
		{
		}

		public void ExportToXlsx(string filePath)
		{
		}

		public void ExportToXps(string filePath)
		{
		}

		public void Print()
		{
		}

		public void ShowPrintPreview(Window owner)
		{
		}

		public void UpdateData()
		{
		}
	}

	/// <summary>
	/// Base of a chart diagram.
	/// </summary>
	public class Diagram : ChartElement
	{
		public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();

		public Series SeriesTemplate { get; set; }

		public ChartControl ChartControl { get; set; }
	}

	/// <summary>
	/// Base of the XY diagrams.
	/// </summary>
	public class XYDiagram2DBase : Diagram
	{
	}

	/// <summary>
	/// A 2D XY diagram.
	/// </summary>
	public class XYDiagram2D : XYDiagram2DBase
	{
		public static readonly DependencyProperty SeriesAxisYProperty =
			DependencyProperty.RegisterAttached("SeriesAxisY", typeof(AxisY2D), typeof(XYDiagram2D), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty SeriesPaneProperty =
			DependencyProperty.RegisterAttached("SeriesPane", typeof(Pane), typeof(XYDiagram2D), new FrameworkPropertyMetadata(null));

		public Pane DefaultPane { get; set; }

		public PaneCollection Panes { get; } = new PaneCollection();

		public System.Collections.Generic.IList<Pane> ActualPanes => new List<Pane>(this.Panes);

		public AxisX2D AxisX { get; set; } = new AxisX2D();

		public AxisY2D AxisY { get; set; } = new AxisY2D();

		public SecondaryAxisYCollection SecondaryAxesY { get; } = new SecondaryAxisYCollection();

		public event EventHandler Zoom;

		public event EventHandler Scroll;

		public static void SetSeriesAxisY(XYSeries series, AxisY2D value) => series.SetValue(SeriesAxisYProperty, value);

		public static void SetSeriesPane(XYSeries series, Pane value) => series.SetValue(SeriesPaneProperty, value);
	}

	/// <summary>
	/// A pane of an XY diagram.
	/// </summary>
	public class Pane : ContentControl
	{
		public bool Visible { get; set; } = true;

		public XYDiagram2D Diagram { get; set; }

		public bool CanZoomIn()
		{
			return false;
		}

		public bool CanZoomOut()
		{
			return false;
		}
	}

	/// <summary>
	/// The additional panes of an XY diagram.
	/// </summary>
	public class PaneCollection : ObservableCollection<Pane>
	{
	}

	/// <summary>
	/// The panel that lays out the panes of an XY diagram.
	/// </summary>
	public class XYDiagram2DPanesPanel : Panel
	{
	}

	#endregion

	#region Axes

	/// <summary>
	/// Base of a chart axis.
	/// </summary>
	public class AxisBase : ChartElement, IAxisData
	{
		public bool Logarithmic { get; set; }

		public bool Visible { get; set; } = true;

		public object Title { get; set; }
	}

	/// <summary>
	/// Base of the 2D axes.
	/// </summary>
	public class Axis2D : AxisBase
	{
	}

	/// <summary>
	/// The X axis of a 2D XY diagram.
	/// </summary>
	public class AxisX2D : Axis2D
	{
		public ScaleOptionsBase DateTimeScaleOptions { get; set; }
	}

	/// <summary>
	/// The Y axis of a 2D XY diagram.
	/// </summary>
	public class AxisY2D : Axis2D
	{
	}

	/// <summary>
	/// A secondary Y axis of a 2D XY diagram.
	/// </summary>
	public class SecondaryAxisY2D : AxisY2D
	{
	}

	/// <summary>
	/// The secondary Y axes of an XY diagram.
	/// </summary>
	public class SecondaryAxisYCollection : ObservableCollection<SecondaryAxisY2D>
	{
	}

	/// <summary>
	/// Base of the scale options of an axis.
	/// </summary>
	public class ScaleOptionsBase : DependencyObject
	{
	}

	/// <summary>
	/// Automatic date-time scale options.
	/// </summary>
	public class AutomaticDateTimeScaleOptions : ScaleOptionsBase
	{
		public AggregateFunction AggregateFunction { get; set; }
	}

	/// <summary>
	/// How data points are aggregated on a scale.
	/// </summary>
	public enum AggregateFunction
	{
		None,
		Average,
		Sum,
		Minimum,
		Maximum,
		Count,
		Custom
	}

	#endregion

	#region Series and legend

	/// <summary>
	/// Base of a chart series.
	/// </summary>
	public class Series : ChartElement
	{
		public static readonly DependencyProperty CheckedInLegendProperty =
			DependencyProperty.Register("CheckedInLegend", typeof(bool?), typeof(Series), new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty DisplayNameProperty =
			DependencyProperty.Register("DisplayName", typeof(string), typeof(Series), new FrameworkPropertyMetadata(string.Empty));

		public bool? CheckedInLegend
		{
			get { return (bool?)this.GetValue(CheckedInLegendProperty); }
			set { this.SetValue(CheckedInLegendProperty, value); }
		}

		public string DisplayName
		{
			get { return (string)this.GetValue(DisplayNameProperty); }
			set { this.SetValue(DisplayNameProperty, value); }
		}

		public DataTemplate LegendMarkerTemplate { get; set; }

		public object DataSource { get; set; }

		public bool Visible { get; set; } = true;
	}

	/// <summary>
	/// Base of the XY series.
	/// </summary>
	public class XYSeries : Series
	{
		public SeriesPointCollection Points { get; } = new SeriesPointCollection();

		public System.Windows.Media.Brush Brush { get; set; }
	}

	/// <summary>
	/// A point of a series.
	/// </summary>
	public class SeriesPoint : ChartElement
	{
		public object Argument { get; set; }

		public double Value { get; set; }
	}

	/// <summary>
	/// The points of a series.
	/// </summary>
	public class SeriesPointCollection : ObservableCollection<SeriesPoint>
	{
	}

	/// <summary>
	/// The legend of a chart.
	/// </summary>
	public class Legend : ChartElement
	{
	}

	/// <summary>
	/// An item of a chart legend.
	/// </summary>
	public class LegendItem
	{
		public string Text { get; set; }
	}

	#endregion

	#region Crosshair

	/// <summary>
	/// Base of the elements of a crosshair label.
	/// </summary>
	public class CrosshairLabelElementBase
	{
		public string Text { get; set; }
	}

	/// <summary>
	/// The label of one series in a crosshair.
	/// </summary>
	public class CrosshairSeriesLabelElement : CrosshairLabelElementBase
	{
	}

	/// <summary>
	/// One series point shown by a crosshair.
	/// </summary>
	public class CrosshairElement
	{
		public Series Series { get; set; }

		public SeriesPoint SeriesPoint { get; set; }

		public CrosshairSeriesLabelElement LabelElement { get; set; }

		public bool Visible { get; set; } = true;
	}

	/// <summary>
	/// The crosshair elements of one argument.
	/// </summary>
	public class CrosshairElementGroup
	{
		public List<CrosshairElement> CrosshairElements { get; } = new List<CrosshairElement>();
	}

	/// <summary>
	/// Arguments of a CustomDrawCrosshair event.
	/// </summary>
	public class CustomDrawCrosshairEventArgs : EventArgs
	{
		public List<CrosshairElementGroup> CrosshairElementGroups { get; } = new List<CrosshairElementGroup>();
	}

	/// <summary>
	/// Handles a CustomDrawCrosshair event.
	/// </summary>
	public delegate void CustomDrawCrosshairEventHandler(object sender, CustomDrawCrosshairEventArgs e);

	#endregion

	#region Printing

	/// <summary>
	/// How a chart is sized on the printed page.
	/// </summary>
	public enum PrintSizeMode
	{
		None,
		Stretch,
		Zoom,
		ProportionalZoom
	}

	/// <summary>
	/// Print options of a chart.
	/// </summary>
	public class ChartPrintOptions
	{
		public PrintSizeMode SizeMode { get; set; }
	}

	#endregion

	/// <summary>
	/// The axes of a pane and their navigation.
	/// </summary>
	public class PaneAxesContainer
	{
		public DevExpress.Charts.Native.IAxisData PrimaryAxisX { get; set; }

		public DevExpress.Charts.Native.IAxisData PrimaryAxisY { get; set; }

		public DevExpress.Xpf.Charts.Native.NavigationManager GetManager()
		{
			return new DevExpress.Xpf.Charts.Native.NavigationManager();
		}
	}
}

namespace DevExpress.Xpf.Charts.Native
{
	using DevExpress.Charts.Native;

	/// <summary>
	/// Numeric helpers of the chart layout.
	/// </summary>
	public static class MathUtils
	{
		public static double ConvertInfinityToDefault(double value, double defaultValue)
		{
			return double.IsInfinity(value) ? defaultValue : value;
		}
	}

	/// <summary>
	/// Zooms and scrolls the axes of a pane.
	/// </summary>
	public class NavigationManager
	{
		public void Zoom(GPoint2D center, double zoomFactor, ZoomingKind zoomingKind, NavigationType navigationType, bool useAnimation)
		{
		}

		public void ResetZoom()
		{
		}
	}
}

namespace DevExpress.Charts.Native
{
	/// <summary>
	/// The data of a chart axis.
	/// </summary>
	public interface IAxisData
	{
	}

	/// <summary>
	/// A point with integer coordinates.
	/// </summary>
	public struct GPoint2D
	{
		public GPoint2D(int x, int y)
		{
			this.X = x;
			this.Y = y;
		}

		public int X { get; }

		public int Y { get; }
	}

	/// <summary>
	/// The kind of a zoom.
	/// </summary>
	public enum ZoomingKind
	{
		ZoomIn,
		ZoomOut,
		Mouse,
		Keyboard
	}

	/// <summary>
	/// The kind of a navigation.
	/// </summary>
	public enum NavigationType
	{
		ZoomIn,
		ZoomOut,
		Scroll
	}
}
