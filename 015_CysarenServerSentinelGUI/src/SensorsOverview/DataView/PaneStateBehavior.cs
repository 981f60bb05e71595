/*
 * Lets each DevExpress chart pane be minimized, maximized, restored or hidden through a bindable
 * State property, with the effects drawn as WPF adorners. Setting State runs a static property
 * callback that raises a private event, and the pane's button-strip adorner handles it by
 * comparing the new state with the last state it applied and collapsing or restoring the pane's
 * grid row. The first time a pane becomes visible, the behavior creates one adorner for the pane
 * and, if none exists yet, one shared adorner for the chart legend, which it stores on the legend
 * so every pane of that chart finds the same one. Minimized panes put a title strip into an
 * observable collection published on the legend, and the legend adorner mirrors that collection as
 * a row of strips above the legend. Maximizing one pane sets every other Normal pane to Hidden
 * through that pane's own behavior.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;
using DevExpress.Xpf.Charts;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
	public class PaneStateBehavior : Behavior<Pane>
	{
		/// <summary>
		/// Adorner on one pane that draws its minimize/restore/maximize strip at the pane's
		/// top-right corner, and also builds a separate title strip that is placed in the legend
		/// adorner's collection while the pane is Minimized.
		/// </summary>
		private class MinimizedPane : Adorner
		{
			#region static

			/// <summary>
			/// Loaded once and shared by all instances; the button and text styles are looked up in
			/// it by the keys exposed on the outer class.
			/// </summary>
			private static readonly ResourceDictionary mResources = new ResourceDictionary
			{
				Source = new Uri("/SensorsOverview/DataView/PaneStateBehaviorResources.xaml", UriKind.Relative)
			};

			#endregion static

			private readonly ChartControl mChart;
			private readonly DevExpress.Xpf.Charts.XYDiagram2D mDiagram;
			private readonly FrameworkElement mLegend;
			private readonly Grid mGrid;
			private readonly Pane mPane;
			private readonly FrameworkElement mMinimizedPane;
			private readonly FrameworkElement mMaximizedPane;
			private readonly PaneStateBehavior mPaneStateBehavior;
			private Button mMinimizeButton;
			private Button mMaximizeButton;
			private Button mRestoreButton;
			private PaneState mPreviousState;

			/// <summary>
			/// Casts assume the pane sits directly in an XYDiagram2D inside a ChartControl, and
			/// throw InvalidCastException otherwise. mPreviousState starts at default(PaneState),
			/// and the closing UpdatePane call applies whatever State the behavior already holds.
			/// </summary>
			public MinimizedPane(PaneStateBehavior pPaneStateBehavior, Pane pPane)
				: base(pPane)
			{
				this.mPaneStateBehavior = pPaneStateBehavior;
				pPaneStateBehavior.StateChange += this.OnStateChange;
				this.mPane = pPane;
				this.mDiagram = (DevExpress.Xpf.Charts.XYDiagram2D)pPane.Parent;
				this.mChart = (ChartControl)this.mDiagram.Parent;
				this.mLegend = this.mChart.Legend;
				this.mGrid = Cysaren.ExtensionMethods.DependencyObjectExtensions.FindVisualParent<Grid>(pPane);
				this.mMaximizedPane = this.CreateMaximizedPane();
				// Only the button strip becomes a visual child of this adorner, matching
				// VisualChildrenCount of 1; the title strip gets its parent when the legend's
				// stack panel adds it.
				this.AddVisualChild(this.mMaximizedPane);
				this.mMinimizedPane = this.CreateMinimzedPane();
				this.mChart.IsVisibleChanged += this.OnIsVisibleChanged;

				UpdatePane();
			}

			private static Button CreateButton(string pStyleResourceKey)
			{
				Style style = (Style)mResources[pStyleResourceKey];
				Button button = new Button { Style = style };

				return button;
			}

			private FrameworkElement CreateMaximizedPane()
			{
				StackPanel stackPanel = new StackPanel
				{
					Background = Brushes.White,
					Orientation = Orientation.Horizontal
				};

				this.mMinimizeButton = CreateButton(PaneStateBehavior.MinimizeButtonKey);
				this.mMinimizeButton.Click += this.OnPaneMinimizeButtonClick;
				stackPanel.Children.Add(this.mMinimizeButton);

				this.mMaximizeButton = CreateButton(PaneStateBehavior.MaximizeButtonKey);
				this.mRestoreButton = CreateButton(PaneStateBehavior.RestoreButtonKey);
				// Restore stays collapsed until this pane is maximized; MinimizeAllButtons and
				// RestoreButtonBehavior swap it with the maximize button.
				this.mRestoreButton.Visibility = Visibility.Collapsed;

				stackPanel.Children.Add(this.mRestoreButton);
				stackPanel.Children.Add(this.mMaximizeButton);

				this.mMaximizeButton.Click += this.OnMaximizeButtonClick;
				this.mRestoreButton.Click += this.OnRestoreButtonClick;

				Border border = new Border
				{
					Child = stackPanel,
					BorderBrush = new SolidColorBrush(Color.FromArgb(255, 214, 214, 214)),
					BorderThickness = new Thickness(1, 1, 1, 1),
				};

				return border;
			}

			/// <summary>
			/// Title is copied when the adorner is constructed, not bound, so a later change to
			/// Title does not reach the legend strip.
			/// </summary>
			private FrameworkElement CreateMinimzedPane()
			{
				Style textStyle = (Style)mResources[PaneStateBehavior.TextKey];

				// Text

				TextBlock textBlock = new TextBlock
				{
					Text = this.mPaneStateBehavior.Title,
					Style = textStyle
				};

				// Minimized buttons

				Button restoreButton = CreateButton(PaneStateBehavior.RestoreButtonKey);
				Button maximizeButton = CreateButton(PaneStateBehavior.MaximizeButtonKey);
				restoreButton.Click += this.OnPaneRestoreButtonClick;
				maximizeButton.Click += this.OnPaneMaximizeButtonClick;

				StackPanel stackPanel = new StackPanel
				{
					Background = Brushes.Transparent,
					Orientation = Orientation.Horizontal
				};

				stackPanel.Children.Add(textBlock);
				stackPanel.Children.Add(restoreButton);
				stackPanel.Children.Add(maximizeButton);

				Border border = new Border
				{
					Child = stackPanel,
					BorderBrush = new SolidColorBrush(Color.FromArgb(255, 214, 214, 214)),
					BorderThickness = new Thickness(1),
					Margin = new Thickness(3, 0, 3, 0)
				};

				return border;
			}

			/// <summary>
			/// Hides the pane by setting its grid row (from Grid.Row, 0 if unset) to zero height,
			/// making the pane Hidden and collapsing this adorner; mGrid must have a row at that
			/// index.
			/// </summary>
			private void MinimizeLegend()
			{
				int rowNumber = (int) this.mPane.GetValue(Grid.RowProperty);

				this.mGrid.RowDefinitions[rowNumber].Height =
					new GridLength(0);
				this.mPane.Visibility = Visibility.Hidden;

				this.Visibility = Visibility.Collapsed;
			}

			/// <summary>
			/// Sets the row back to one star whatever its earlier height was; this adorner's own
			/// visibility is left to the callers.
			/// </summary>
			private void RestoreLegend()
			{
				int rowNumber = (int) this.mPane.GetValue(Grid.RowProperty);

				this.mGrid.RowDefinitions[rowNumber].Height =
					new GridLength(1, GridUnitType.Star);
				this.mPane.Visibility = Visibility.Visible;
			}

			/// <summary>
			/// Each other pane's behavior is found with Single(), which throws if a pane carries no
			/// PaneStateBehavior or more than one. Only panes that are Normal are switched to
			/// Hidden, and that change runs their own UpdatePane; Minimized or NotAvailable panes
			/// keep their state.
			/// </summary>
			private void MinimizeAllButtons()
			{
				this.mRestoreButton.Visibility = Visibility.Visible;
				this.mMaximizeButton.Visibility = Visibility.Collapsed;

				foreach (Pane pane in this.mDiagram.ActualPanes)
				{
					if (Equals(this.mPane, pane))
						continue;

					PaneStateBehavior paneStateBehavior =
						Interaction.GetBehaviors(pane).OfType<PaneStateBehavior>().Single();

					if (paneStateBehavior.State != PaneState.Normal)
						continue;

					paneStateBehavior.State = PaneState.Hidden;

					if (paneStateBehavior.mMaximizeAdorner != null)
						paneStateBehavior.mMaximizeAdorner.Visibility = Visibility.Collapsed;
				}

				// The legend adorner is set before any pane adorner is created, so this lookup
				// finds it.
				GetAdornerForChartLegend(this.mLegend).Visibility = Visibility.Collapsed;
			}

			/// <summary>
			/// Undoes MinimizeAllButtons, but it returns every other pane that is Hidden to Normal,
			/// whether or not this pane hid it.
			/// </summary>
			private void RestoreButtonBehavior()
			{
				this.mRestoreButton.Visibility = Visibility.Collapsed;
				this.mMaximizeButton.Visibility = Visibility.Visible;

				foreach (Pane pane in this.mDiagram.ActualPanes)
				{
					if (Equals(this.mPane, pane))
						continue;

					PaneStateBehavior paneStateBehavior =
						Interaction.GetBehaviors(pane).OfType<PaneStateBehavior>().Single();

					if (paneStateBehavior.State != PaneState.Hidden)
						continue;

					paneStateBehavior.State = PaneState.Normal;

					if (paneStateBehavior.mMaximizeAdorner != null)
						paneStateBehavior.mMaximizeAdorner.Visibility = Visibility.Visible;
				}

				GetAdornerForChartLegend(this.mLegend).Visibility = Visibility.Visible;
			}

			/// <summary>
			/// Hides the pane's row and hands the title strip to the legend collection, whose
			/// change handler puts it into the visible stack.
			/// </summary>
			private void AddMaximizedPane()
			{
				this.MinimizeLegend();
				this.Visibility = Visibility.Collapsed;
				GetMinimizedPanels(this.mLegend).Add(this.mMinimizedPane);
			}

			/// <summary>
			/// ObservableCollection.Remove raises no change event when the strip is not in the
			/// collection, so calling this without a prior add leaves the legend stack unchanged.
			/// </summary>
			private void RemoveMaximizedPane()
			{
				this.RestoreLegend();
				this.Visibility = Visibility.Visible;
				GetMinimizedPanels(this.mLegend).Remove(this.mMinimizedPane);
			}

			/// <summary>
			/// Chooses the work from the pair of previous and new state. Example: Normal to
			/// Maximized runs only MinimizeAllButtons; then Maximized to Minimized first returns
			/// the hidden panes to Normal and then adds the title strip; Minimized to Normal
			/// removes the strip and restores the row. Normal following Normal does nothing.
			/// </summary>
			private void UpdatePane()
			{
				PaneState newState = this.mPaneStateBehavior.State;

				switch (newState)
				{
					case PaneState.NotAvailable:
						if (this.mPreviousState == PaneState.Maximized)
							this.RestoreButtonBehavior();

						if (this.mPreviousState == PaneState.Minimized)
							this.RemoveMaximizedPane();

						this.MinimizeLegend();
						this.Visibility = Visibility.Collapsed;
						break;
					case PaneState.Normal:
						switch (this.mPreviousState)
						{
							case PaneState.Maximized:
								this.RestoreButtonBehavior();
								break;
							case PaneState.Minimized:
								this.RemoveMaximizedPane();
								break;
							case PaneState.NotAvailable:
							case PaneState.Hidden:
								this.RestoreLegend();
								// The strip is shown only while the chart is visible, because the
								// chart's visibility handler will not run again to show it.
								if (this.mChart.IsVisible)
									this.Visibility = Visibility.Visible;
								break;
						}

						break;
					case PaneState.Minimized:
						if (this.mPreviousState == PaneState.Maximized)
							this.RestoreButtonBehavior();

						this.AddMaximizedPane();
						break;
					case PaneState.Maximized:

						if (this.mPreviousState == PaneState.Minimized)
							this.RemoveMaximizedPane();

						if (this.mPreviousState == PaneState.Hidden ||
							this.mPreviousState == PaneState.NotAvailable)
						{
							this.RestoreLegend();
							if (this.mChart.IsVisible)
								this.Visibility = Visibility.Visible;
						}

						this.MinimizeAllButtons();

						break;
					case PaneState.Hidden:
						if (this.mPreviousState == PaneState.Maximized)
							this.RestoreButtonBehavior();

						if (this.mPreviousState == PaneState.Minimized)
							this.RemoveMaximizedPane();

						this.MinimizeLegend();
						this.Visibility = Visibility.Collapsed;
						break;
				}

				// This field is the only record of the last state applied, and every branch above
				// depends on it being updated after each call.
				this.mPreviousState = this.mPaneStateBehavior.State;
			}

			private void OnStateChange(object pSender, EventArgs pEventArgs)
			{
				UpdatePane();
			}

			/// <summary>
			/// When the chart appears, the strip shows only for Normal or Maximized panes; it is
			/// collapsed whenever the chart is hidden.
			/// </summary>
			private void OnIsVisibleChanged(object pSender, DependencyPropertyChangedEventArgs pEventArgs)
			{
				if (pEventArgs.NewValue.Equals(true))
				{
					if (this.mPaneStateBehavior.State == PaneState.Normal)
					{
						this.Visibility = Visibility.Visible;
					}
					else
					{
						switch (this.mPaneStateBehavior.State)
						{
							case PaneState.Maximized:
								this.Visibility = Visibility.Visible;
								break;
							default:
								this.Visibility = Visibility.Collapsed;
								break;
						}
					}
				}
				else
				{
					this.Visibility = Visibility.Collapsed;
				}
			}

			/// <summary>
			/// The click handlers only set State; the visible effect follows through
			/// OnStateChanged, the StateChange event and UpdatePane, and the two-way binding also
			/// pushes the value to its source.
			/// </summary>
			private void OnPaneMinimizeButtonClick(object pSender, RoutedEventArgs pEventArgs)
			{
				this.mPaneStateBehavior.State = PaneState.Minimized;
			}

			private void OnPaneMaximizeButtonClick(object pSender, RoutedEventArgs pEventArgs)
			{
				this.mPaneStateBehavior.State = PaneState.Maximized;
			}

			private void OnPaneRestoreButtonClick(object pSender, RoutedEventArgs pEventArgs)
			{
				this.mPaneStateBehavior.State = PaneState.Normal;
			}

			private void OnMaximizeButtonClick(object pSender, RoutedEventArgs pEventArgs)
			{
				this.mPaneStateBehavior.State = PaneState.Maximized;
			}

			private void OnRestoreButtonClick(object pSender, RoutedEventArgs pEventArgs)
			{
				this.mPaneStateBehavior.State = PaneState.Normal;
			}

			#region Overrides of FrameworkElement

			/// <summary>
			/// The adorner is exactly as large as the button strip wants to be.
			/// </summary>
			protected override Size MeasureOverride(Size pConstraint)
			{
				this.mMaximizedPane.Measure(pConstraint);

				return this.mMaximizedPane.DesiredSize;
			}

			protected override Size ArrangeOverride(Size pFinalSize)
			{
				double pParentWidth = this.AdornedElement.DesiredSize.Width;

				// The x value right-aligns the strip to the pane and y is a fixed 9. Example: a
				// pane 400 wide and a strip 60 wide give x = 340.
				this.mMaximizedPane.Arrange(new Rect(pParentWidth - pFinalSize.Width, 9, pFinalSize.Width,
										  pFinalSize.Height));

				return new Size(this.mMaximizedPane.ActualWidth, this.mMaximizedPane.ActualHeight);
			}

			/// <summary>
			/// The button strip is the only visual child, so 0 is the only index accepted.
			/// </summary>
			protected override Visual GetVisualChild(int pIndex)
			{
				if (pIndex != 0)
					throw new ArgumentOutOfRangeException("pIndex");

				return this.mMaximizedPane;
			}

			protected override int VisualChildrenCount => 1;

			#endregion Overrides of FrameworkElement
		}

		/// <summary>
		/// Adorner on the chart legend that holds a horizontal row of title strips from minimized
		/// panes. It publishes its collection on the legend through s_MinimizedPanelsProperty,
		/// where each pane adorner reaches it with GetMinimizedPanels.
		/// </summary>
		private class MinimizedLegendElements : Adorner
		{
			private readonly FrameworkElement mMinimizedLegendElements;
			private readonly Panel mStackPanel;
			private readonly Thickness mMarginThickness;
			private readonly ObservableCollection<FrameworkElement> mMinimizedPanels = new ObservableCollection<FrameworkElement>();

			public MinimizedLegendElements(FrameworkElement pChartLegend)
				: base(pChartLegend)
			{
				this.mMinimizedLegendElements = pChartLegend;

				this.mStackPanel = new StackPanel
				{
					HorizontalAlignment = HorizontalAlignment.Center,
					Orientation = Orientation.Horizontal,
					Visibility = Visibility.Collapsed
				};

				// When the row appears, the legend's top margin becomes the row height plus 10 so
				// the strips above it do not overlap; the margin read next is restored when the
				// row hides. Example: row height 24 and original top 5 give a top margin of 34,
				// replacing the 5 rather than adding to it.
				this.mStackPanel.IsVisibleChanged += this.OnLegendVisibleChanged;
				this.mMarginThickness = this.mMinimizedLegendElements.Margin;

				pChartLegend.SetValue(s_MinimizedPanelsProperty, this.mMinimizedPanels);
				this.mMinimizedPanels.CollectionChanged += this.OnMinimizedPanelsCollectionChanged;
				this.AddVisualChild(this.mStackPanel);
			}

			private void OnLegendVisibleChanged(object pSender, DependencyPropertyChangedEventArgs pEventArgs)
			{
				Panel panel = (Panel) pSender;

				// UpdateLayout forces a layout pass here so ActualHeight already holds the row's
				// current height.
				panel.UpdateLayout();

				if (pEventArgs.NewValue.Equals(true))
					this.mMinimizedLegendElements.Margin = new Thickness(
						this.mMarginThickness.Left,
						panel.ActualHeight + 10,
						this.mMarginThickness.Right,
						this.mMarginThickness.Bottom
					);
				else
					this.mMinimizedLegendElements.Margin = this.mMarginThickness;
			}

			private void OnMinimizedPanelsCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pEventArgs)
			{
				ObservableCollection<FrameworkElement> minimizedPanels = (ObservableCollection<FrameworkElement>)pSender;

				// Only the first new or old item is copied to the stack, which matches the single
				// Add and Remove calls made by the pane adorners; other actions leave the stack's
				// children as they are.
				if (pEventArgs.Action == NotifyCollectionChangedAction.Add)
					this.mStackPanel.Children.Add((FrameworkElement)pEventArgs.NewItems[0]);
				else if (pEventArgs.Action == NotifyCollectionChangedAction.Remove)
					this.mStackPanel.Children.Remove((FrameworkElement)pEventArgs.OldItems[0]);

				// The row is visible exactly when at least one strip is in the collection.
				this.mStackPanel.Visibility = minimizedPanels.Any() ? Visibility.Visible : Visibility.Collapsed;
			}

			#region Overrides of FrameworkElement

			protected override Size MeasureOverride(Size pConstraint)
			{
				this.mStackPanel.Measure(pConstraint);

				return this.mStackPanel.DesiredSize;
			}

			protected override Size ArrangeOverride(Size pFinalSize)
			{
				Size desiredSize = this.AdornedElement.DesiredSize;

				double parentWidth = desiredSize.Width;

				// Placed above the legend: y is minus the row height minus 10, and the row spans
				// the legend's full width. Example: height 24 gives y = -34.
				this.mStackPanel.Arrange(new Rect(0, -pFinalSize.Height - 10, parentWidth, pFinalSize.Height));
				return new Size(this.mStackPanel.ActualWidth, this.mStackPanel.ActualHeight);
			}

			protected override Visual GetVisualChild(int pIndex)
			{
				if (pIndex != 0)
					throw new ArgumentOutOfRangeException("pIndex");

				return this.mStackPanel;
			}

			protected override int VisualChildrenCount => 1;

			#endregion Overrides of FrameworkElement
		}

		private const string cMinimizeButtonKey = "ChartPaneMinimizeButtonStyle";
		private const string cRestoreButtonKey = "ChartPaneRestoreButtonStyle";
		private const string cMaximizeButtonKey = "ChartPaneMaximizeButtonStyle";
		private const string cTextKey = "ChartPaneMinimizedTextStyle";

		/// <summary>
		/// Registered on this behavior but set on the legend; SetValue on any DependencyObject can
		/// hold it, which gives all panes of a chart one shared collection.
		/// </summary>
		private static readonly DependencyProperty s_MinimizedPanelsProperty =
			DependencyProperty.Register("MinimizedPanels",
										typeof(ObservableCollection<FrameworkElement>),
										typeof(PaneStateBehavior));

		/// <summary>
		/// Binds two-way by default and updates the source on each change; OnStateChanged forwards
		/// every change to the pane adorner.
		/// </summary>
		public static readonly DependencyProperty StateProperty =
			DependencyProperty.Register("State",
										typeof(PaneState),
										typeof(PaneStateBehavior),
										new FrameworkPropertyMetadata(OnStateChanged)
										{
											BindsTwoWayByDefault = true,
											DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
										});

		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title",
										typeof(string),
										typeof(PaneStateBehavior));

		/// <summary>
		/// Also stored on the legend, so the first pane of a chart to become visible creates the
		/// legend adorner and the rest reuse it.
		/// </summary>
		private static readonly DependencyProperty s_MinimizedAdornerProperty =
			DependencyProperty.Register("MinimizedAdorner",
										typeof(MinimizedLegendElements),
										typeof(PaneStateBehavior));

		/// <summary>
		/// Created lazily the first time the pane becomes visible, so it can be null; other panes'
		/// behaviors read it from MinimizeAllButtons and RestoreButtonBehavior, which is why they
		/// check for null.
		/// </summary>
		private MinimizedPane mMaximizeAdorner;

		public static string MaximizeButtonKey => cMaximizeButtonKey;

		public static string MinimizeButtonKey => cMinimizeButtonKey;

		public static string RestoreButtonKey => cRestoreButtonKey;

		public PaneState State
		{
			get { return (PaneState)this.GetValue(StateProperty); }
			set { this.SetValue(StateProperty, value); }
		}

		/// <summary>
		/// The pane adorner is the only subscriber, and it subscribes when it is created.
		/// </summary>
		private event EventHandler StateChange;

		public static string TextKey => cTextKey;

		public string Title
		{
			get { return (string)this.GetValue(TitleProperty); }
			set { this.SetValue(TitleProperty, value); }
		}

		private static MinimizedLegendElements GetAdornerForChartLegend(DependencyObject pObj)
		{
			return (MinimizedLegendElements)pObj.GetValue(s_MinimizedAdornerProperty);
		}

		private static ObservableCollection<FrameworkElement> GetMinimizedPanels(DependencyObject pObj)
		{
			return (ObservableCollection<FrameworkElement>)pObj.GetValue(s_MinimizedPanelsProperty);
		}

		#region Overrides of Behavior<Pane>

		/// <summary>
		/// Attaching only hooks visibility; the adorners are built once the pane becomes visible,
		/// when its visual tree and adorner layer can be found.
		/// </summary>
		protected override void OnAttached()
		{
			this.AssociatedObject.IsVisibleChanged += this.OnIsVisibleChanged;
			base.OnAttached();
		}

		private void OnIsVisibleChanged(object pSender, DependencyPropertyChangedEventArgs pEventArgs)
		{
			bool isVisible = pEventArgs.NewValue.Equals(true);

			if (!isVisible)
				return;

			Pane pane = (Pane)pSender;

			// Same parent chain as the adorner constructor: the pane's parent must be a Diagram
			// inside a ChartControl.
			Legend chartLegend = ((ChartControl)((Diagram)pane.Parent).Parent).Legend;

			MinimizedLegendElements minimizedLegendElements = GetAdornerForChartLegend(chartLegend);

			if (minimizedLegendElements == null)
			{
				minimizedLegendElements = new MinimizedLegendElements(chartLegend);
				chartLegend.SetValue(s_MinimizedAdornerProperty, minimizedLegendElements);
			}

			if (this.mMaximizeAdorner == null)
				this.mMaximizeAdorner = new MinimizedPane(this, this.AssociatedObject);

			AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(pane);

			// GetAdorners returns null for an element with no adorners; these checks keep repeated
			// visibility changes from adding the same adorner twice.
			Adorner[] adornersForLegend = adornerLayer.GetAdorners(chartLegend);
			if (adornersForLegend == null || !adornersForLegend.Contains(minimizedLegendElements))
				adornerLayer.Add(minimizedLegendElements);

			Adorner[] adornersForPane = adornerLayer.GetAdorners(pane);
			if (adornersForPane == null || !adornersForPane.Contains(this.mMaximizeAdorner))
				adornerLayer.Add(this.mMaximizeAdorner);
		}

		#endregion Overrides of Behavior<Pane>

		/// <summary>
		/// Until the pane adorner exists, no handler is attached, so changes are only stored, and
		/// the adorner's constructor applies the stored State later.
		/// </summary>
		private static void OnStateChanged(DependencyObject pSender, DependencyPropertyChangedEventArgs pE)
		{
			PaneStateBehavior paneStateBehavior = (PaneStateBehavior)pSender;

			EventHandler eventHandler = paneStateBehavior.StateChange;

			if (eventHandler == null)
				return;

			eventHandler(paneStateBehavior, EventArgs.Empty);
		}
	}
}
