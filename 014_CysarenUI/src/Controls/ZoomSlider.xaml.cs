/*
 * A zoom control that keeps a zoom factor, changed by step buttons, by Ctrl plus the mouse wheel
 * over ControlToOverlay, and reset to DefaultValue by Ctrl plus a middle click. On Loaded it
 * resets the value, follows the target's size changes, builds an overlay adorner on the target's
 * adorner layer and subscribes to its mouse and, when the slider starts hidden, Ctrl key events.
 * Each Value change raises PropertyChanged and pushes a percentage label and a converted font size
 * into the adorner. The adorner is added to the layer on a Ctrl wheel step or a left press, and
 * removed on a left release or when Ctrl hides the slider again.
 */
namespace Cysaren.UI.Controls {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;

    using Cysaren.ExtensionMethods;
    using Cysaren.UI;
    using Cysaren.UI.Adorners;
    using Cysaren.UI.Converters;

    /// <summary>
    /// Interaction logic for ZoomSlider.xaml
    /// </summary>
    public partial class ZoomSlider : INotifyPropertyChanged {

		/// <summary>
		/// Defaults to an empty string, so an unset value still passes the null check in OnLoaded,
		/// but every later step ignores anything that is not a FrameworkElement or UIElement.
		/// </summary>
		public static readonly DependencyProperty ControlToOverlayProperty = DependencyProperty.Register("ControlToOverlay", typeof(object), typeof(ZoomSlider), new PropertyMetadata(String.Empty));

		public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(ZoomSlider), new PropertyMetadata(0.0));

		public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(ZoomSlider), new PropertyMetadata(0.0));

        public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(double), typeof(ZoomSlider), new PropertyMetadata(0.0));

        /// <summary>
        /// The value is a factor shown as a percentage, so the default step of 0.1 moves the label
        /// by ten percentage points.
        /// </summary>
        public static readonly DependencyProperty SteppingValueProperty = DependencyProperty.Register("SteppingValue", typeof(double), typeof(ZoomSlider), new PropertyMetadata(0.1));

		public static readonly DependencyProperty TicksProperty = DependencyProperty.Register("Ticks", typeof(DoubleCollection), typeof(ZoomSlider));

        public static readonly DependencyProperty IsSnapToTickEnabledProperty = DependencyProperty.Register("IsSnapToTickEnabled", typeof(bool), typeof(ZoomSlider), new PropertyMetadata(false));

        public static readonly DependencyProperty OverlayFontSizeProperty = DependencyProperty.Register("OverlayFontSize", typeof(double), typeof(ZoomSlider), new PropertyMetadata(SystemFonts.MessageFontSize));

        public static readonly DependencyProperty OverlayForegroundProperty = DependencyProperty.Register("OverlayForeground", typeof(Brush), typeof(ZoomSlider), new PropertyMetadata(System.Windows.Media.Brushes.Black));
 
        public static readonly DependencyProperty OverlayBackgroundProperty = DependencyProperty.Register("OverlayBackground", typeof(Brush), typeof(ZoomSlider), new PropertyMetadata(System.Windows.Media.Brushes.White));

        public static readonly DependencyProperty OverlayOpacityProperty = DependencyProperty.Register("OverlayOpacity", typeof(double), typeof(ZoomSlider), new PropertyMetadata(0.75));

        /// <summary>
        /// One converter instance is reused for every overlay update.
        /// </summary>
        private readonly ZoomToFontSizeConverter fZoomConverter = new ZoomToFontSizeConverter();

        /// <summary>
        /// Created once and kept, then added to and removed from fAdornerLayer as the zoom is used.
        /// </summary>
        private ZoomOverlayAdorner fZoomOverlayAdorner;
        /// <summary>
        /// Stays null when the target has no adorner layer above it; every adorner method then
        /// returns early.
        /// </summary>
        private AdornerLayer fAdornerLayer;
        private double fValue;
        /// <summary>
        /// Stops a repeated Loaded event from subscribing the same input handlers twice.
        /// </summary>
        private bool fIsHookedUp;
        /// <summary>
        /// Holds the slider's own Margin from the first read of SliderToScrollBarMargin; that base
        /// is the value restored when a scroll bar disappears.
        /// </summary>
        private Thickness fSliderToScrollBarMargin;
        private bool fSliderToScrollBarMarginStored;
        /// <summary>
        /// Set only when Ctrl-down made the slider visible, so Ctrl-up hides only a slider that it
        /// showed itself.
        /// </summary>
        private bool fShownByControlKey;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A plain field rather than a dependency property: the setter does no clamping and
        /// notifies and refreshes the overlay on every assignment, even if the value has not
        /// changed.
        /// </summary>
        public double Value {
            get { return this.fValue; }
            set {
                this.fValue = value;

                this.OnPropertyChanged("Value");
                this.UpdateOverlay();
            }
        }

        public object ControlToOverlay {
            get { return this.GetValue(ControlToOverlayProperty); }
            set { this.SetValue(ControlToOverlayProperty, value); }
        }

        public double Minimum {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        public double Maximum {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        public double DefaultValue {
            get { return (double)this.GetValue(DefaultValueProperty); }
            set { this.SetValue(DefaultValueProperty, value); }
        }

        public double SteppingValue {
            get { return (double)this.GetValue(SteppingValueProperty); }
            set { this.SetValue(SteppingValueProperty, value); }
        }

        public DoubleCollection Ticks {
            get { return (DoubleCollection)this.GetValue(TicksProperty); }
            set { this.SetValue(TicksProperty, value); }
        }

        public bool IsSnapToTickEnabled {
            get { return (bool)this.GetValue(IsSnapToTickEnabledProperty); }
            set { this.SetValue(IsSnapToTickEnabledProperty, value); }
        }

        public double OverlayFontSize {
            get { return (double)this.GetValue(OverlayFontSizeProperty); }
            set { this.SetValue(OverlayFontSizeProperty, value); }
        }

        public Brush OverlayForeground {
            get { return (Brush)this.GetValue(OverlayForegroundProperty); }
            set { this.SetValue(OverlayForegroundProperty, value); }
        }

        public Brush OverlayBackground {
            get { return (Brush)this.GetValue(OverlayBackgroundProperty); }
            set { this.SetValue(OverlayBackgroundProperty, value); }
        }

        public double OverlayOpacity {
            get { return (double)this.GetValue(OverlayOpacityProperty); }
            set { this.SetValue(OverlayOpacityProperty, value); }
        }

        /// <summary>
        /// Starts from the stored base margin and pushes the slider clear of the target's visible
        /// scroll bars; Left and Top always keep their base values.
        /// </summary>
        public Thickness SliderToScrollBarMargin {
            get {
                // The base is taken from Margin only once, so later changes to Margin do not alter
                // it.
                if (!this.fSliderToScrollBarMarginStored) {
                    this.fSliderToScrollBarMargin = this.Margin;
                    this.fSliderToScrollBarMarginStored = true;
                }

                Thickness mThickness = this.fSliderToScrollBarMargin;
                DependencyObject mControlToOverlay = this.ControlToOverlay as DependencyObject;

                if (mControlToOverlay == null) return mThickness;

                // Without a ScrollViewer under the target the base margin is returned unchanged.
                ScrollViewer mScrollViewer = mControlToOverlay.FindVisualChild<ScrollViewer>();

                if (mScrollViewer == null) return mThickness;

                if (mScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible) {
                    ScrollBar mScrollBar = mControlToOverlay.FindVisualChild<ScrollBar>(d => d.Orientation == System.Windows.Controls.Orientation.Horizontal);

                    if (mScrollBar != null) {
                        // ActualHeight is zero before layout, so the explicit Height is used
                        // instead.
                        double mHeight = mScrollBar.ActualHeight > 0 ? mScrollBar.ActualHeight : mScrollBar.Height;

                        // The bar's height plus a 5-unit gap, e.g. a 17-unit horizontal bar gives
                        // a bottom margin of 22 whatever the base bottom was.
                        mThickness.Bottom = mHeight + 5;
                    }
                }
                else {
                    // Restores the base bottom once the horizontal bar is no longer visible.
                    mThickness.Bottom = this.fSliderToScrollBarMargin.Bottom;
                }

                if (mScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible) {
                    ScrollBar mScrollBar = mControlToOverlay.FindVisualChild<ScrollBar>(d => d.Orientation == System.Windows.Controls.Orientation.Vertical);

                    if (mScrollBar != null) {
                        double mWidth = mScrollBar.ActualWidth > 0 ? mScrollBar.ActualWidth : mScrollBar.Width;

                        mThickness.Right = mWidth + 5;
                    }
                }
                else {
                    mThickness.Right = this.fSliderToScrollBarMargin.Right;
                }

                return mThickness;
            }
        }

        /// <summary>
        /// Content size changes can show or hide scroll bars, so bindings are told to read the
        /// margin again.
        /// </summary>
        private void OnContentResized(object sender, SizeChangedEventArgs e) {
            this.OnPropertyChanged("SliderToScrollBarMargin");
        }

        public ZoomSlider() {
            this.InitializeComponent();

            this.Loaded += this.OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e) {
            // Runs before CreateOverlayAdorner, so on the first load UpdateOverlay returns early
            // and the adorner gets its first label on the next value change; every later Loaded
            // event resets Value to DefaultValue again.
            this.Value = this.DefaultValue;

            if (this.ControlToOverlay != null) {
                this.ShowOverlay();
                this.CreateOverlayAdorner();
                this.HookUp();
            }
        }

        private void ShowOverlay() {
            if (this.ControlToOverlay is FrameworkElement) {
                ((FrameworkElement)this.ControlToOverlay).SizeChanged += this.OnContentResized;
            }            
        }

        /// <summary>
        /// Creates the adorner without adding it; AttachAdorner adds it. If no adorner layer exists
        /// yet, nothing is stored, so a later call can try again.
        /// </summary>
        private void CreateOverlayAdorner() {
            if (this.fZoomOverlayAdorner != null) return;

            UIElement mControlAttachAdornerTo = this.ControlToOverlay as UIElement;

            if (mControlAttachAdornerTo == null) return;

            this.fAdornerLayer = AdornerLayer.GetAdornerLayer(mControlAttachAdornerTo);

            if (this.fAdornerLayer == null) return;

            // Brushes and opacity are copied only here, so later changes to these properties do
            // not reach an existing adorner.
            this.fZoomOverlayAdorner = new ZoomOverlayAdorner(mControlAttachAdornerTo) {
                OverlayForeground = this.OverlayForeground,
                OverlayBackground = this.OverlayBackground,
                OverlayOpacity = this.OverlayOpacity
            };

            // The adorner gets the same handlers as the target, so wheel zooming and the Ctrl
            // middle-click reset also work while the pointer is over the overlay.
            this.fZoomOverlayAdorner.PreviewMouseWheel += this.OnOverlayMouseWheel;
            this.fZoomOverlayAdorner.PreviewMouseDown += this.OnMouseEvent;
        }

        private void HookUp() {
            if (this.fIsHookedUp) return;

            UIElement mControlToOverlay = this.ControlToOverlay as UIElement;

            if (mControlToOverlay == null) return;

            // Preview events tunnel, so these handlers see the input before child controls such as
            // a ScrollViewer can consume the wheel.
            mControlToOverlay.PreviewMouseWheel += this.OnOverlayMouseWheel;
            mControlToOverlay.PreviewMouseDown += this.OnMouseEvent;

            this.fIsHookedUp = true;

            // Ctrl handling is wired only when the slider starts Hidden; a slider that is visible
            // from the start never shows or hides with the key.
            if (this.Visibility != Visibility.Hidden) return;

            mControlToOverlay.PreviewKeyDown += this.OnUserControlKeyDown;
            mControlToOverlay.PreviewKeyUp += this.OnPreviewKeyUp;
        }

        private void OnPreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key != Key.LeftCtrl && e.Key != Key.RightCtrl) return;

            // Hides the slider and removes the overlay only if Ctrl-down showed it, so a slider
            // made visible another way stays visible.
            if (this.Visibility == Visibility.Visible && this.fShownByControlKey) {
                this.Visibility = Visibility.Hidden;
                this.DetachAdorner();
                this.fShownByControlKey = false;
            }
        }

        private void OnUserControlKeyDown(object sender, KeyEventArgs e) {
            if (e.Key != Key.LeftCtrl && e.Key != Key.RightCtrl) return;

            if (this.Visibility != Visibility.Visible) {
                this.Visibility = Visibility.Visible;
                this.fShownByControlKey = true;
            }
        }

        private void OnOverlayMouseWheel(object sender, MouseWheelEventArgs e) {
            bool mIsLeftControlDown = Keyboard.IsKeyDown(Key.LeftCtrl);
            bool mIsRightControlDown = Keyboard.IsKeyDown(Key.RightCtrl);

            // Without Ctrl the event is left alone and the content scrolls normally.
            if (!mIsLeftControlDown && !mIsRightControlDown) return;

            // Marking the event handled stops the content from scrolling while it zooms.
            e.Handled = true;

            this.AttachAdorner();

            // Any non-positive delta steps down. Example: Value 1.0, step 0.1 and Maximum 1.05
            // give 1.1, which clamps to 1.05; with Minimum and Maximum both at their default of 0,
            // every step lands on 0.
            double mValue = this.Value + ((e.Delta > 0) ? this.SteppingValue : -this.SteppingValue);
            mValue = mValue > this.Maximum ? this.Maximum : mValue;
            mValue = mValue < this.Minimum ? this.Minimum : mValue;

            this.Value = mValue;
        }

        /// <summary>
        /// Fires for every button press, but resets only when Ctrl is held and the middle button is
        /// down; the event is not marked handled, so it still reaches the content.
        /// </summary>
        private void OnMouseEvent(object sender, MouseButtonEventArgs e) {
            bool mIsLeftControlDown = Keyboard.IsKeyDown(Key.LeftCtrl);

            if ((mIsLeftControlDown || Keyboard.IsKeyDown(Key.RightCtrl)) && e.MiddleButton == MouseButtonState.Pressed) {
                this.ResetZoomSlider(sender, e);
            }
        }

        /// <summary>
        /// Together with the left-press handler, this shows the overlay only while the left button
        /// is held.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (e.ChangedButton == MouseButton.Left) {
                this.DetachAdorner();
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (e.ChangedButton == MouseButton.Left) {
                this.AttachAdorner();
            }
        }

        private void AttachAdorner() {
            if (this.fAdornerLayer == null) return;

            if (this.fZoomOverlayAdorner == null) return;

            UIElement mControlAttachAdornerTo = this.ControlToOverlay as UIElement;

            if (mControlAttachAdornerTo == null) return;

            // GetAdorners returns null when the element has no adorners, and the Contains check
            // stops the same adorner being added twice.
            Adorner[] mAdorners = this.fAdornerLayer.GetAdorners(mControlAttachAdornerTo);

            if (mAdorners == null || !mAdorners.Contains(this.fZoomOverlayAdorner)) {
                this.fAdornerLayer.Add(this.fZoomOverlayAdorner);
            }
        }

        private void DetachAdorner() {
            if (this.fAdornerLayer != null && this.fZoomOverlayAdorner != null) {
                this.fAdornerLayer.Remove(this.fZoomOverlayAdorner);
            }
        }

        private void ResetZoomSlider(object sender, MouseButtonEventArgs e) {
            this.Value = this.DefaultValue;
        }

        private void OnIncrementClicked(object sender, RoutedEventArgs e) {
            // Only the upper bound is checked here, e.g. 1.95 plus 0.1 clamps to a Maximum of 2.
            double mValue = this.Value + this.SteppingValue;
            mValue = mValue > this.Maximum ? this.Maximum : mValue;

            this.Value = mValue;
        }

        private void OnDecrementClicked(object sender, RoutedEventArgs e) {
            // Only the lower bound is checked here, e.g. 0.55 minus 0.1 clamps to a Minimum of
            // 0.5.
            double mValue = this.Value - this.SteppingValue;
            mValue = mValue < this.Minimum ? this.Minimum : mValue;

            this.Value = mValue;
        }

        private void UpdateOverlay() {
            if (this.fZoomOverlayAdorner == null) return;

            // P0 shows the factor as a whole percentage, so 1.25 is labelled as 125 percent.
            string mZoomString = "Textzoom: {0:P0}".FormatString(this.Value);

            double mOverlayFontSize = (double)this.fZoomConverter.Convert(this.Value, typeof(double), null, System.Globalization.CultureInfo.CurrentCulture);

            this.fZoomOverlayAdorner.Update(mZoomString, mOverlayFontSize);
        }

        protected virtual void OnPropertyChanged(string pPropertyName) {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave a null to invoke.
            PropertyChangedEventHandler mHandler = this.PropertyChanged;

            if (mHandler != null) {
                mHandler(this, new PropertyChangedEventArgs(pPropertyName));
            }
        }
    }
}
