/*
 * Restricts what can be entered into a UIElement to input that the Pattern regex matches. Typed
 * text, the space key and pasted Unicode text are each tested on their own, not the whole
 * resulting content. Input that does not match is swallowed or the paste is cancelled. Changing
 * Pattern rebuilds the compiled regex, and an empty or null pattern turns filtering off.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
    public class InputFilterBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// Defaults to null, so no filtering happens until Pattern is set; OnPatternChanged keeps
        /// _regex in step.
        /// </summary>
        public static readonly DependencyProperty PatternProperty =
            DependencyProperty.Register("Pattern", typeof(string), typeof(InputFilterBehavior), new PropertyMetadata(null, OnPatternChanged));

        /// <summary>
        /// Null when Pattern is null or empty. The handlers skip filtering while it is null.
        /// </summary>
        private Regex _regex;

        public string Pattern
        {
            get { return (string)GetValue(PatternProperty); }
            set { SetValue(PatternProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
            AssociatedObject.PreviewTextInput += AssociatedObject_PreviewTextInput;
            DataObject.AddPastingHandler(AssociatedObject, OnPaste);
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
            AssociatedObject.PreviewTextInput -= AssociatedObject_PreviewTextInput;
            DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
            base.OnDetaching();
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Pastes that carry no Unicode text are let through untouched.
            var isText = e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true);

            if (!isText)
            {
                return;
            }

            string text = (string)e.SourceDataObject.GetData(DataFormats.UnicodeText);

            // The whole pasted string is tested at once, for example "12a" against "^[0-9]+$"
            // cancels the paste.
            if (text != null && _regex != null && !_regex.IsMatch(text))
            {
                e.CancelCommand();
            }
        }

        private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;

            // Space is tested separately as a single " "; a pattern like "^[0-9]+$" rejects it.
            if (key == Key.Space)
            {
                if (_regex != null && !_regex.IsMatch(" "))
                    e.Handled = true;
            }
        }

        private void AssociatedObject_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // e.Text holds only the new characters, so the pattern must accept them alone;
            // "^[0-9]+$" accepts "5".
            if (_regex != null && !_regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }

        private static void OnPatternChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InputFilterBehavior control = (InputFilterBehavior)sender;

            if (e.NewValue != null
                && !string.IsNullOrEmpty(e.NewValue.ToString()))
            {
                // An invalid pattern makes the Regex constructor throw ArgumentException, and
                // _regex keeps its earlier value.
                control._regex = new Regex(e.NewValue.ToString(), RegexOptions.Compiled);
            }
            else
            {
                control._regex = null;
            }
        }
    }
}
