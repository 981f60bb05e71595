/*
 * Adds boolean attached properties that, when AutoToolTip is switched on for a TextBlock,
 * AccessText or DevExpress TextEdit, show the element's text as a tooltip only while that text is
 * wider than the element. Switching it on subscribes to the element's SizeChanged event and to
 * value changes of its Text property, and switching it off removes both subscriptions. Each of
 * these events, and the switch-on itself, runs ShowToolTipIfRequired. That method ignores elements
 * without text trimming, measures the text with CreateText using the element's own font settings,
 * then sets or clears the tooltip by comparing that width with ActualWidth. UseAutomaticAccessKey
 * changes which text is measured and shown, and ShowColon is registered alongside.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Editors;

namespace Cysaren.ServerSentinel.GUI.AttachedProperties
{
	/// <seealso>
	///     <cref>http://microsoft.public.dotnet.framework.windowsforms.controls.narkive.com/A21DMPA0/tooltip-for-truncated-text</cref>
	/// </seealso>
	public static partial class TextOptions
	{
		/// <summary>
		/// Its change handler checks the element type and attaches or detaches the tooltip updates.
		/// </summary>
		public static readonly DependencyProperty AutoToolTipProperty =
			DependencyProperty.RegisterAttached("AutoToolTip", typeof (bool), typeof (TextOptions),
			                                    new PropertyMetadata(OnAutoToolTipPropertyChanged));

		public static readonly DependencyProperty ShowColonProperty =
			DependencyProperty.RegisterAttached("ShowColon", typeof (bool), typeof (TextOptions),
			                                    new PropertyMetadata(OnShowColonPropertyChanged));

		/// <summary>
		/// Read by ShowToolTipIfRequired to decide whether the text's first character is left out
		/// of the measured and shown text.
		/// </summary>
		public static readonly DependencyProperty UseAutomaticAccessKeyProperty =
			DependencyProperty.RegisterAttached("UseAutomaticAccessKey", typeof (bool), typeof (TextOptions),
			                                    new PropertyMetadata(OnUseAutomaticAccessKeyPropertyChanged));

		public static bool GetAutoToolTip(DependencyObject pDependencyObject)
		{
			// The null-coalescing fallback makes a missing value read as false before the unboxing
			// cast.
			return (bool) (pDependencyObject.GetValue(AutoToolTipProperty) ?? false);
		}

		public static void SetAutoToolTip(DependencyObject pDependencyObject, bool pAutoToolTip)
		{
			pDependencyObject.SetValue(AutoToolTipProperty, pAutoToolTip);
		}

		public static bool GetShowColon(DependencyObject pDependencyObject)
		{
			return (bool) (pDependencyObject.GetValue(ShowColonProperty) ?? false);
		}

		public static void SetShowColon(DependencyObject pDependencyObject, bool pShowColon)
		{
			pDependencyObject.SetValue(ShowColonProperty, pShowColon);
		}

		public static bool GetUseAutomaticAccessKey(DependencyObject pDependencyObject)
		{
			return (bool) (pDependencyObject.GetValue(UseAutomaticAccessKeyProperty) ?? false);
		}

		public static void SetUseAutomaticAccessKey(DependencyObject pDependencyObject, bool pUseAutomaticAccessKey)
		{
			pDependencyObject.SetValue(UseAutomaticAccessKeyProperty, pUseAutomaticAccessKey);
		}

		private static void OnAutoToolTipPropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pArgs)
		{
			// Precondition: any other element type throws InvalidOperationException, both when
			// switching on and when switching off.
			if(pDependencyObject is TextBlock == false
				&& pDependencyObject is AccessText == false
				&& pDependencyObject is TextEdit == false)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
				                                                  "Property {0} can only be attached to AccessText or TextBlock.",
				                                                  AutoToolTipProperty.Name));

			var vFrameworkElement = (FrameworkElement) pDependencyObject;

			// WPF calls this handler only when the effective value changes, so setting true twice
			// does not subscribe the handlers twice.
			if(pArgs.NewValue.Equals(true))
			{
				vFrameworkElement.SizeChanged += OnFrameworkElementSizeChanged;
				// The descriptor is looked up on the runtime type; if that type has no Text
				// property it is null and the ?. skips the subscription.
				var vTextDependencyPropertyDescriptor = DependencyPropertyDescriptor.FromName("Text", vFrameworkElement.GetType(), vFrameworkElement.GetType());
				vTextDependencyPropertyDescriptor?.AddValueChanged(vFrameworkElement, OnTextPropertyValueChanged);

				// Evaluates once right away, so the tooltip reflects the current text and width
				// without waiting for a change.
				ShowToolTipIfRequired(vFrameworkElement);
			}
			else
			{
				vFrameworkElement.SizeChanged -= OnFrameworkElementSizeChanged;

				var vTextDependencyPropertyDescriptor = DependencyPropertyDescriptor.FromName("Text", vFrameworkElement.GetType(), vFrameworkElement.GetType());
				// The same static handler must be passed here as was added, otherwise the
				// value-changed subscription would stay in place.
				vTextDependencyPropertyDescriptor?.RemoveValueChanged(vFrameworkElement, OnTextPropertyValueChanged);
			}
		}

		private static void OnTextPropertyValueChanged(object pSender, EventArgs pEventArgs)
		{
			ShowToolTipIfRequired((FrameworkElement) pSender);
		}

		private static void OnFrameworkElementSizeChanged(object pSender, SizeChangedEventArgs pArgs)
		{
			ShowToolTipIfRequired((FrameworkElement) pSender);
		}

		private static void ShowToolTipIfRequired(FrameworkElement pFrameworkElement)
		{
			var vTextBlock = pFrameworkElement as TextBlock;
			var vAccessText = pFrameworkElement as AccessText;
			var vTextEdit = pFrameworkElement as TextEdit;
			// Exits without touching the tooltip when no trimming is set; as a result, CreateText
			// is only ever reached with one of the three supported types.
			if((vTextBlock == null || vTextBlock.TextTrimming == TextTrimming.None)
				&& (vAccessText == null || vAccessText.TextTrimming == TextTrimming.None)
				&& (vTextEdit == null || vTextEdit.TextTrimming == TextTrimming.None)) { return; }

			pFrameworkElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

			// Takes the text from whichever of the three casts succeeded.
			string vText = vTextBlock?.Text ?? vAccessText?.Text ?? vTextEdit?.Text;
			// When UseAutomaticAccessKey is set, the first character is dropped before measuring
			// and before it is used as the tooltip.
			if(GetUseAutomaticAccessKey(pFrameworkElement)) { vText = vText?.Substring(1); }

			Size vTextSize = CreateText(vText, pFrameworkElement);
			// The 1-unit tolerance absorbs rounding: with ActualWidth 100, a text width of 102.5
			// gives -2.5 and sets the tooltip, while 100.6 gives -0.6 and clears it. For empty
			// text CreateText returns Size.Empty, whose width is negative infinity, so the
			// difference is positive infinity and the tooltip is cleared.
			if(pFrameworkElement.ActualWidth - vTextSize.Width < -1)
				ToolTipService.SetToolTip(pFrameworkElement, vText);
			else
				ToolTipService.SetToolTip(pFrameworkElement, null);
		}

		/// <summary>
		/// Returns the unconstrained size of the text when drawn with the element's foreground,
		/// font family, style, weight, stretch and size, in the current culture and the element's
		/// flow direction.
		/// </summary>
		private static Size CreateText(string pText, FrameworkElement pFrameworkElement)
		{
			if(string.IsNullOrEmpty(pText)) { return Size.Empty; }

			double vFontSize;
			Typeface vTypeface;
			Brush vForeground;
			var vTextBlock = pFrameworkElement as TextBlock;

			if(vTextBlock != null)
			{
				vForeground = vTextBlock.Foreground;
				vFontSize = vTextBlock.FontSize;
				vTypeface = new Typeface(vTextBlock.FontFamily, vTextBlock.FontStyle, vTextBlock.FontWeight, vTextBlock.FontStretch);
			}
			else
			{
				var vAccessText = pFrameworkElement as AccessText;
				if(vAccessText != null)
				{
					vForeground = vAccessText.Foreground;
					vFontSize = vAccessText.FontSize;
					vTypeface = new Typeface(vAccessText.FontFamily, vAccessText.FontStyle, vAccessText.FontWeight, vAccessText.FontStretch);
				}
				else
				{
					var vTextEdit = pFrameworkElement as TextEdit;
					if(vTextEdit != null)
					{
						vForeground = vTextEdit.Foreground;
						vFontSize = vTextEdit.FontSize;
						vTypeface = new Typeface(vTextEdit.FontFamily, vTextEdit.FontStyle, vTextEdit.FontWeight, vTextEdit.FontStretch);
					}
					else
					{
						// Only reachable if called directly with another element type, because
						// ShowToolTipIfRequired returns early for those.
						throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Control {0} is not supported.",
						                                              pFrameworkElement.GetType()));
					}
				}
			}

			var vFormattedText = new FormattedText(pText, CultureInfo.CurrentCulture, pFrameworkElement.FlowDirection, vTypeface,
			                                       vFontSize, vForeground, new NumberSubstitution(), TextFormattingMode.Ideal);
			return new Size(vFormattedText.Width, vFormattedText.Height);
		}
	}
}
