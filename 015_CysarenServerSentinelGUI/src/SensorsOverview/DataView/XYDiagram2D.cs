    /*
     * Attached properties that let a DevExpress chart's series template name, as property paths on
     * each bound data point, the secondary Y axis, pane, display name and legend marker shape of
     * every generated series. Setting any of the four member properties on the template subscribes
     * the owning ChartControl's BoundDataChanged event once, and a private flag stored on the
     * chart records that subscription. On each data change the handler reads the paths from the
     * template and resolves them by reflection against the first point's DataPoint tag. It then
     * applies the results to each series and binds the series' legend check state to that point's
     * series info. The minimized-pane properties only store values, and their collection is
     * created on first read.
     */
    using DevExpress.Xpf.Charts;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Diagnostics;
    using global::System.Globalization;
    using global::System.Linq;
    using global::System.Reflection;
    using global::System.Windows;
    using global::System.Windows.Data;
    using global::System.Windows.Media;
    using global::System.Windows.Shapes;
    using global::Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
    public static class XYDiagram2D
    {
        /// <summary>
        /// Static field initializers run before this body, so the other registrations already exist
        /// here; MinimizedPanelVisibility reads Hidden on any object where it was never set.
        /// </summary>
        static XYDiagram2D() => MinimizedPanelVisibilityProperty = DependencyProperty.RegisterAttached("MinimizedPanelVisibility", typeof(Visibility), typeof(XYDiagram2D), new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Only code holding this private key can set the value, which GetActualMinimizedPanes
        /// does; empty metadata makes the default null, hence the lazy creation there.
        /// </summary>
        private static readonly DependencyPropertyKey ActualMinimizedPanesPropertyKey = DependencyProperty.RegisterAttachedReadOnly("ActualMinimizedPanes", typeof(ObservableCollection<MinimizedPane>), typeof(XYDiagram2D), new PropertyMetadata());

        public static readonly DependencyProperty ActualMinimizedPanesProperty = ActualMinimizedPanesPropertyKey.DependencyProperty;

        /// <summary>
        /// Per-chart flag for the BoundDataChanged subscription; with no metadata a bool defaults
        /// to false, so an untouched chart reads as not yet subscribed.
        /// </summary>
        private static readonly DependencyProperty IsHandlerRegisteredProperty = DependencyProperty.RegisterAttached("IsHandlerRegistered", typeof(bool), typeof(XYDiagram2D));

        /// <summary>
        /// Each of the four member properties is set on the diagram's SeriesTemplate and holds a
        /// dot-separated property path evaluated against a point's DataPoint tag; any change runs
        /// OnPropertyChanged.
        /// </summary>
        private static readonly DependencyProperty DisplayNameMemberProperty = DependencyProperty.RegisterAttached("DisplayNameMember", typeof(string), typeof(XYDiagram2D), new PropertyMetadata(OnPropertyChanged));

        public static readonly DependencyProperty MinimizedPanelVisibilityProperty;

        private static readonly DependencyProperty SeriesAxisYNameMemberProperty = DependencyProperty.RegisterAttached("SeriesAxisYNameMember", typeof(string), typeof(XYDiagram2D), new PropertyMetadata(OnPropertyChanged));

        private static readonly DependencyProperty SeriesLegendMarkerMemberProperty = DependencyProperty.RegisterAttached("SeriesLegendMarkerMember", typeof(string), typeof(XYDiagram2D), new PropertyMetadata(OnPropertyChanged));

        private static readonly DependencyProperty SeriesPaneNameMemberProperty = DependencyProperty.RegisterAttached("SeriesPaneNameMember", typeof(string), typeof(XYDiagram2D), new PropertyMetadata(OnPropertyChanged));

        /// <summary>
        /// Creates one collection per object on first read and stores it through the key, so later
        /// reads return the same instance and items added to it persist.
        /// </summary>
        public static ObservableCollection<MinimizedPane> GetActualMinimizedPanes(DependencyObject pDependencyObject)
        {
            var panes = (ObservableCollection<MinimizedPane>)pDependencyObject.GetValue(ActualMinimizedPanesProperty);
            if (panes == null)
            {
                panes = new ObservableCollection<MinimizedPane>();
                pDependencyObject.SetValue(ActualMinimizedPanesPropertyKey, panes);
            }
            return panes;
        }

        public static string GetDisplayNameMember(DependencyObject pDependencyObject)
        {
            return (string)pDependencyObject.GetValue(DisplayNameMemberProperty);
        }

        public static void SetDisplayNameMember(DependencyObject pDependencyObject, string pAxisYNameMember)
        {
            pDependencyObject.SetValue(DisplayNameMemberProperty, pAxisYNameMember);
        }

        public static Visibility GetMinimizedPanelVisibility(DependencyObject pDependencyObject)
        {
            return (Visibility)pDependencyObject.GetValue(MinimizedPanelVisibilityProperty);
        }

        public static void SetMinimizedPanelVisibility(DependencyObject pDependencyObject, Visibility pVisibility)
        {
            pDependencyObject.SetValue(MinimizedPanelVisibilityProperty, pVisibility);
        }

        public static string GetSeriesAxisYNameMember(DependencyObject pDependencyObject)
        {
            return (string)pDependencyObject.GetValue(SeriesAxisYNameMemberProperty);
        }

        public static void SetSeriesAxisYNameMember(DependencyObject pDependencyObject, string pAxisYNameMember)
        {
            pDependencyObject.SetValue(SeriesAxisYNameMemberProperty, pAxisYNameMember);
        }

        public static string GetSeriesLegendMarkerMember(DependencyObject pDependencyObject)
        {
            return (string)pDependencyObject.GetValue(SeriesLegendMarkerMemberProperty);
        }

        public static void SetSeriesLegendMarkerMember(DependencyObject pDependencyObject, string pLegendMarkerMember)
        {
            pDependencyObject.SetValue(SeriesLegendMarkerMemberProperty, pLegendMarkerMember);
        }

        public static string GetSeriesPaneNameMember(DependencyObject pDependencyObject)
        {
            return (string)pDependencyObject.GetValue(SeriesPaneNameMemberProperty);
        }

        public static void SetSeriesPaneNameMember(DependencyObject pDependencyObject, string pPaneNameMember)
        {
            pDependencyObject.SetValue(SeriesPaneNameMemberProperty, pPaneNameMember);
        }

        /// <summary>
        /// Requires the target to be a Series whose Parent is a Diagram whose Parent is a
        /// ChartControl; any other target, or a template not yet parented, fails with a cast or
        /// null reference exception.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject pSeriesTemplateDependencyObject, DependencyPropertyChangedEventArgs pEventArgs)
        {
            var seriesTemplate = (Series)pSeriesTemplateDependencyObject;
            var diagram = (Diagram)seriesTemplate.Parent;
            var chartControl = (ChartControl)diagram.Parent;
            // Later member changes find the flag set and return, so each chart has one
            // subscription and every data change runs the update pass once rather than once per
            // property set.
            if ((bool)chartControl.GetValue(IsHandlerRegisteredProperty)) return;
            chartControl.BoundDataChanged += OnChartBoundDataChanged;
            chartControl.SetValue(IsHandlerRegisteredProperty, true);
        }

        private static void OnChartBoundDataChanged(object pSender, RoutedEventArgs pEventArgs)
        {
            var chartControl = (ChartControl)pSender;
            var diagram = (DevExpress.Xpf.Charts.XYDiagram2D)chartControl.Diagram;
            // Skips the pass when IsEmpty reports no generated series.
            if (diagram.Series.IsEmpty()) return;

            // The paths are read from the SeriesTemplate, where they are set, not from the
            // generated series.
            var axisYNameMember = GetSeriesAxisYNameMember(diagram.SeriesTemplate);
            var displayNameMember = GetDisplayNameMember(diagram.SeriesTemplate);
            var paneNameMember = GetSeriesPaneNameMember(diagram.SeriesTemplate);
            var legendMarkerMember = GetSeriesLegendMarkerMember(diagram.SeriesTemplate);

            // Built once per pass for name lookups; ToDictionary throws ArgumentException if two
            // panes or two secondary axes share a Name.
            var panes = diagram.Panes.Cast<Pane>().ToDictionary(pPane => pPane.Name, pPane => pPane);
            var secondaryAxesY = diagram.SecondaryAxesY.Cast<SecondaryAxisY2D>().ToDictionary(pSecondaryAxisY => pSecondaryAxisY.Name, pSecondaryAxisY => pSecondaryAxisY);
            foreach (var series in diagram.Series.Cast<XYSeries>())
            {
                // Only the first point is consulted, and its values apply to the whole series;
                // First() throws on a series with no points. If the tag is not a DataPoint,
                // dataPoint is null, no legend binding is made and the name lookups below yield
                // null, leaving the series unchanged.
                var dataPoint = series.Points.First().Tag as DataPoint;
                if (dataPoint != null)
                {
                    // Two-way: checking or unchecking the series in the legend writes IsVisible on
                    // the SeriesInfo, and changes to IsVisible update the check state.
                    var binding = new Binding("IsVisible") { Source = dataPoint.SeriesInfo, Mode = BindingMode.TwoWay };
                    series.SetBinding(Series.CheckedInLegendProperty, binding);
                }

                // Each of the four steps runs only when its member path is set on the template.
                if (!string.IsNullOrEmpty(axisYNameMember))
                {
                    SeriesAxisYNameMemberOnPropertyChanged(series, GetPropertyValueFromPath<string>(dataPoint, axisYNameMember), secondaryAxesY);
                }

                if (!string.IsNullOrEmpty(displayNameMember))
                {
                    SeriesDisplayNameMemberOnPropertyChanged(series, GetPropertyValueFromPath<string>(dataPoint, displayNameMember));
                }

                if (!string.IsNullOrEmpty(paneNameMember))
                {
                    SeriesPaneNameMemberOnPropertyChanged(series, GetPropertyValueFromPath<string>(dataPoint, paneNameMember), panes);
                }

                if (!string.IsNullOrEmpty(legendMarkerMember))
                {
                    SeriesLegendMarkerMemberPropertyOnPropertyChanged(series, GetPropertyValueFromPath<LegendMarker>(dataPoint, legendMarkerMember));
                }
            }
        }

        /// <summary>
        /// For path "A.B" on object o, the split gives ["A", "B"]; the loop reads o.A, then B on
        /// that value. A null object at any step returns default(T0), while a segment naming no
        /// public property throws InvalidOperationException naming the type. Property lookup by
        /// Type.GetProperty is case-sensitive.
        /// </summary>
        private static T0 GetPropertyValueFromPath<T0>(object pObject, string pPath)
        {
            var propertyNames = pPath.Split(new[] { '.' });
            // A one-segment path on a non-null object reads the property directly. It needs an
            // object that has that property, and no missing-property message applies here.
            if (propertyNames.Length == 1 && pObject != null) return (T0)pObject.GetType().GetProperty(pPath).GetValue(pObject);
            for (var propertyNameIndex = 0; propertyNameIndex < propertyNames.Length; propertyNameIndex++)
            {
                if (pObject == null) return default(T0);
                var type = pObject.GetType();
                var propertyName = propertyNames[propertyNameIndex];
                var propertyInfo = type.GetProperty(propertyName);
                if (propertyInfo == null)
                {
                    throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Property '{0}' not found on type '{1}'.", propertyName, type.FullName));
                }

                pObject = propertyInfo.GetValue(pObject);
            }
            // The final value must be a T0; any other type makes the cast throw
            // InvalidCastException.
            return (T0)pObject;
        }

        /// <summary>
        /// A null or empty name leaves the series on its current axis; a name matching no secondary
        /// axis makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static void SeriesAxisYNameMemberOnPropertyChanged(XYSeries pSeries, string pAxisYName, IReadOnlyDictionary<string, SecondaryAxisY2D> pSecondaryAxesY)
        {
            if (!string.IsNullOrEmpty(pAxisYName))
            {
                DevExpress.Xpf.Charts.XYDiagram2D.SetSeriesAxisY(pSeries, pSecondaryAxesY[pAxisYName]);
            }
        }

        /// <summary>
        /// A null or empty name keeps the series' existing DisplayName.
        /// </summary>
        private static void SeriesDisplayNameMemberOnPropertyChanged(XYSeries pSeries, string pDisplayName)
        {
            if (!string.IsNullOrEmpty(pDisplayName))
            {
                ((Series)pSeries).DisplayName = pDisplayName;
            }
        }

        /// <summary>
        /// Default keeps the chart's own marker template; any other value gets a new Path-based
        /// template built in code on every data change.
        /// </summary>
        private static void SeriesLegendMarkerMemberPropertyOnPropertyChanged(XYSeries pSeries, LegendMarker pLegendMarker)
        {
            if (pLegendMarker == LegendMarker.Default) return;
            var visualTree = new FrameworkElementFactory(typeof(Path));
            visualTree.SetValue(Path.DataProperty, GetLegendMarkerGeometry(pLegendMarker));
            // These bindings have no Source, so they resolve against the DataContext the legend
            // gives the marker content; a path that object lacks fails silently and leaves that
            // Shape property at its default.
            visualTree.SetBinding(Shape.StrokeThicknessProperty, new Binding("MarkerLineStyle.Thickness"));
            visualTree.SetBinding(Shape.StrokeProperty, new Binding("ActualMarkerLineBrush"));
            visualTree.SetBinding(Shape.FillProperty, new Binding("ActualMarkerBrush"));
            visualTree.SetBinding(UIElement.OpacityMaskProperty, new Binding("OpacityMask"));
            // Uniform stretch scales the 10 by 10 geometry to the marker area while keeping its
            // proportions.
            visualTree.SetValue(Shape.StretchProperty, Stretch.Uniform);
            visualTree.SetBinding(Shape.StrokeDashArrayProperty, new Binding("MarkerLineStyle.DashStyle.Dashes"));
            visualTree.SetBinding(Shape.StrokeDashOffsetProperty, new Binding("MarkerLineStyle.DashStyle.Offset"));
            visualTree.SetBinding(Shape.StrokeLineJoinProperty, new Binding("MarkerLineStyle.LineJoin"));
            visualTree.SetBinding(Shape.StrokeMiterLimitProperty, new Binding("MarkerLineStyle.MiterLimit"));
            visualTree.SetBinding(Shape.StrokeDashCapProperty, new Binding("MarkerLineStyle.DashCap"));
            // Square caps on both ends of the outline's stroke.
            visualTree.SetValue(Shape.StrokeStartLineCapProperty, PenLineCap.Square);
            visualTree.SetValue(Shape.StrokeEndLineCapProperty, PenLineCap.Square);
            visualTree.SetValue(UIElement.SnapsToDevicePixelsProperty, true);
            // The constructor argument sets the template's DataType to LegendItem.
            var legendMarkerTemplate = new DataTemplate(typeof(LegendItem)) { VisualTree = visualTree };
            pSeries.LegendMarkerTemplate = legendMarkerTemplate;
        }

        /// <summary>
        /// Every shape is drawn inside the same 0 to 10 box, so after uniform stretching all
        /// markers come out the same size. A value with no case throws ArgumentOutOfRangeException;
        /// Default never arrives here because the caller returns first.
        /// </summary>
        private static Geometry GetLegendMarkerGeometry(LegendMarker pLegendMarker)
        {
            switch (pLegendMarker)
            {
                case LegendMarker.Rectangle:
                    // Corners (0,0) and (10,10) fill the whole box.
                    return new RectangleGeometry(new Rect(new Point(0, 0), new Point(10, 10)));
                case LegendMarker.Circle:
                    // Centre (5,5) with radius 5 touches all four edges of the box.
                    return new EllipseGeometry(new Point(5, 5), 5, 5);
                // Apex at (5,1) with the base along y = 9, inset by 1 at top and bottom; the true
                // flag closes the figure back to the start point.
                case LegendMarker.Triagle:
                    return new PathGeometry(new[]
                    {
                        new PathFigure(new Point(0, 9), new PathSegmentCollection
                        {
                            new LineSegment { Point = new Point(5, 1) },
                            new LineSegment { Point = new Point(10, 9) },
                            new LineSegment { Point =  new Point(0, 9) }
                        }, true)
                    });
                // Mirror image of the triangle: apex at (5,9) and the base along y = 1.
                case LegendMarker.TriagleFlipped:
                    var pathSegmentCollection = new PathSegmentCollection
                    {
                        new LineSegment { Point = new Point(5, 9) },
                        new LineSegment { Point = new Point(10, 1) },
                        new LineSegment { Point = new Point(0, 1) }
                    };
                    return new PathGeometry(new[]
                    {
                        new PathFigure(new Point(0, 1), pathSegmentCollection, true)
                    });
                // Vertices sit at the midpoints of the box edges: top, right, bottom, left.
                case LegendMarker.Diamond:
                    var pathSegmentCollection1 = new PathSegmentCollection
                    {
                        new LineSegment { Point = new Point(5, 0) },
                        new LineSegment { Point = new Point(10, 5) },
                        new LineSegment { Point = new Point(5, 10) },
                        new LineSegment { Point = new Point(0, 5) }
                    };
                    return new PathGeometry(new[]
                    {
                        new PathFigure(new Point(0, 5), pathSegmentCollection1, true)
                    });
            }
            throw new ArgumentOutOfRangeException("pLegendMarker", pLegendMarker, null);
        }

        /// <summary>
        /// A null or empty name leaves the series in its current pane; a name matching no pane
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static void SeriesPaneNameMemberOnPropertyChanged(XYSeries pSeries, string pPaneName, IReadOnlyDictionary<string, Pane> pPanes)
        {
            if (!string.IsNullOrEmpty(pPaneName))
            {
                DevExpress.Xpf.Charts.XYDiagram2D.SetSeriesPane(pSeries, pPanes[pPaneName]);
            }
        }
    }
}
