/*
 * Attached Html property for a WPF WebBrowser. When the value changes to a string longer than
 * three characters, the browser renders it through NavigateToString. Shorter strings, null, or a
 * target that is not a WebBrowser leave the current page unchanged.
 */
using System.Windows;

namespace Cysaren.UI.AttachedProperties
{
    public static class WebBrowserService
    {
        /// <summary>
        /// Minimal empty HTML document, long enough to pass the length check in OnHtmlChanged.
        /// </summary>
        public const string cBlankHTML = @"<html><title></title><body></body></html>";

        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.RegisterAttached(
                "Html",
                typeof(string),
                typeof(WebBrowserService),
                new FrameworkPropertyMetadata(OnHtmlChanged));

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.Controls.WebBrowser))]
        public static string GetHtml(DependencyObject pWebBrowser)
        {
            return (string)pWebBrowser.GetValue(HtmlProperty);
        }

        public static void SetHtml(DependencyObject pWebBrowser, string pValue)
        {
            pWebBrowser.SetValue(HtmlProperty, pValue);
        }

        public static void OnHtmlChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEvent)
        {
            if (pDependencyObject is System.Windows.Controls.WebBrowser webBrowser &&
                pEvent.NewValue is string html &&
                html.Length > 3)
            {
                webBrowser.NavigateToString(html);
            }
        }
    }
}
