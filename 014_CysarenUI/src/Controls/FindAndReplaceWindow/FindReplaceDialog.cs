using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cysaren.UI.Controls.FindAndReplaceWindow
{
    /// <summary>
    /// The find and replace window of <see cref="MvvmTextEditor.MvvmTextEditor"/>: a tool window with a
    /// Find tab and a Replace tab that searches the editor's text from the current selection on.
    /// One window is kept for the application and is pointed at the editor it was last shown for.
    /// </summary>
    public sealed class FindReplaceDialog : Window
    {
        #region Fields

        private static FindReplaceDialog sInstance;

        private readonly TabControl _tabs = new TabControl();
        private readonly TabItem _replaceTab;
        private readonly TextBox _findText = new TextBox();
        private readonly TextBox _findTextOnReplaceTab = new TextBox();
        private readonly TextBox _replaceText = new TextBox();
        private readonly CheckBox _matchCase = new CheckBox { Content = "Match case" };
        private readonly CheckBox _wholeWord = new CheckBox { Content = "Match whole word" };
        private readonly CheckBox _useRegex = new CheckBox { Content = "Use regular expressions" };
        private readonly CheckBox _searchUp = new CheckBox { Content = "Search up" };

        private MvvmTextEditor.MvvmTextEditor _editor;

        /// <summary>
        /// The match found last, so that the next search starts behind it and Replace knows what to replace.
        /// </summary>
        private Match _lastMatch;

        #endregion

        #region .ctor

        private FindReplaceDialog()
        {
            Title = "Find and Replace";
            Width = 380;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStyle = WindowStyle.ToolWindow;
            Topmost = true;

            // Both tabs edit the same search text.
            _findTextOnReplaceTab.TextChanged += (s, e) => { if (_findText.Text != _findTextOnReplaceTab.Text) _findText.Text = _findTextOnReplaceTab.Text; };
            _findText.TextChanged += (s, e) => { if (_findTextOnReplaceTab.Text != _findText.Text) _findTextOnReplaceTab.Text = _findText.Text; };

            var findNext = CreateButton("Find next", (s, e) => FindNext());
            findNext.IsDefault = true;
            _tabs.Items.Add(new TabItem { Header = "Find", Content = CreatePanel(Row("Find what:", _findText), findNext) });
            _replaceTab = new TabItem
            {
                Header = "Replace",
                Content = CreatePanel(Row("Find what:", _findTextOnReplaceTab), Row("Replace with:", _replaceText),
                                      CreateButton("Find next", (s, e) => FindNext()),
                                      CreateButton("Replace", (s, e) => Replace()),
                                      CreateButton("Replace all", (s, e) => ReplaceAll()))
            };
            _tabs.Items.Add(_replaceTab);

            var options = new StackPanel { Margin = new Thickness(6) };
            options.Children.Add(_matchCase);
            options.Children.Add(_wholeWord);
            options.Children.Add(_useRegex);
            options.Children.Add(_searchUp);

            var root = new DockPanel();
            DockPanel.SetDock(options, Dock.Bottom);
            root.Children.Add(options);
            root.Children.Add(_tabs);
            Content = root;

            // Escape closes the window; it is only hidden, so the next Show keeps the search text.
            PreviewKeyDown += (s, e) => { if (e.Key == Key.Escape) Hide(); };
            Closing += (s, e) => { e.Cancel = true; Hide(); };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the window for <paramref name="pEditor"/> with the Replace tab selected when
        /// <paramref name="pReplaceMode"/> is true and the Replace tab hidden when
        /// <paramref name="pHideReplaceTab"/> is true. The selected text, if any, becomes the search text.
        /// </summary>
        public static void Show(MvvmTextEditor.MvvmTextEditor pEditor, bool pReplaceMode, bool pHideReplaceTab)
        {
            if (pEditor == null)
                return;

            if (sInstance == null)
                sInstance = new FindReplaceDialog();

            var dialog = sInstance;
            dialog._editor = pEditor;
            dialog.Owner = Window.GetWindow(pEditor);
            dialog._replaceTab.Visibility = pHideReplaceTab ? Visibility.Collapsed : Visibility.Visible;
            dialog._tabs.SelectedIndex = pReplaceMode && !pHideReplaceTab ? 1 : 0;

            string selected = pEditor.SelectedText;
            if (!string.IsNullOrEmpty(selected) && selected.IndexOf('\n') < 0)
                dialog._findText.Text = selected;

            dialog.Show();
            dialog.Activate();
            (dialog._tabs.SelectedIndex == 1 ? dialog._findTextOnReplaceTab : dialog._findText).Focus();
        }

        /// <summary>
        /// Finds the next match of <paramref name="pPattern"/> in <paramref name="pText"/> from
        /// <paramref name="pStart"/> on (or before it, searching up), wrapping around at the end.
        /// Returns the match, or null when there is none.
        /// </summary>
        public static Match FindMatch(string pText, string pPattern, int pStart, bool pMatchCase, bool pWholeWord, bool pUseRegex, bool pSearchUp)
        {
            if (string.IsNullOrEmpty(pText) || string.IsNullOrEmpty(pPattern))
                return null;

            Regex regex = CreateRegex(pPattern, pMatchCase, pWholeWord, pUseRegex, pSearchUp);
            pStart = Math.Max(0, Math.Min(pStart, pText.Length));

            Match match = regex.Match(pText, pStart);
            if (!match.Success || match.Length == 0)
            {
                // Wrap around: from the start (or, searching up, from the end).
                match = regex.Match(pText, pSearchUp ? pText.Length : 0);
            }
            return match.Success && match.Length > 0 ? match : null;
        }

        private static Regex CreateRegex(string pPattern, bool pMatchCase, bool pWholeWord, bool pUseRegex, bool pSearchUp)
        {
            var options = RegexOptions.Multiline;
            if (!pMatchCase)
                options |= RegexOptions.IgnoreCase;
            if (pSearchUp)
                options |= RegexOptions.RightToLeft;

            string pattern = pUseRegex ? pPattern : Regex.Escape(pPattern);
            if (pWholeWord)
                pattern = @"\b" + pattern + @"\b";
            return new Regex(pattern, options);
        }

        private void FindNext()
        {
            if (_editor == null)
                return;

            bool up = _searchUp.IsChecked == true;
            int start = _editor.SelectionStart + (_editor.SelectedText ?? string.Empty).Length;
            // The last match stays the start point while the caret has not moved away from it.
            if (!up && _lastMatch != null && _lastMatch.Index == _editor.SelectionStart)
                start = Math.Max(start, _lastMatch.Index + _lastMatch.Length);
            if (up)
                start = _editor.SelectionStart;

            Match match;
            try
            {
                match = FindMatch(_editor.Text, _findText.Text, start, _matchCase.IsChecked == true, _wholeWord.IsChecked == true, _useRegex.IsChecked == true, up);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(this, ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            _lastMatch = match;
            if (match == null)
            {
                MessageBox.Show(this, string.Format("\"{0}\" was not found.", _findText.Text), Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            _editor.SelectionStart = match.Index;
        }

        /// <summary>
        /// Replaces the last match when it is still at the caret, then moves on to the next match.
        /// </summary>
        private void Replace()
        {
            if (_editor == null)
                return;

            string text = _editor.Text ?? string.Empty;
            Match last = _lastMatch;
            if (last != null && last.Index == _editor.SelectionStart && last.Index + last.Length <= text.Length
                && string.Equals(text.Substring(last.Index, last.Length), last.Value, StringComparison.Ordinal))
            {
                string replacement = _useRegex.IsChecked == true ? last.Result(_replaceText.Text) : _replaceText.Text;
                _editor.Text = text.Remove(last.Index, last.Length).Insert(last.Index, replacement);
                _editor.SelectionStart = last.Index + replacement.Length;
                _lastMatch = null;
            }
            FindNext();
        }

        /// <summary>
        /// Replaces every match in the editor's text.
        /// </summary>
        private void ReplaceAll()
        {
            if (_editor == null || string.IsNullOrEmpty(_findText.Text))
                return;

            try
            {
                Regex regex = CreateRegex(_findText.Text, _matchCase.IsChecked == true, _wholeWord.IsChecked == true, _useRegex.IsChecked == true, false);
                string replacement = _useRegex.IsChecked == true ? _replaceText.Text : _replaceText.Text.Replace("$", "$$");
                int count = regex.Matches(_editor.Text).Count;
                _editor.Text = regex.Replace(_editor.Text, replacement);
                MessageBox.Show(this, string.Format("{0} occurrence(s) replaced.", count), Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(this, ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private static Button CreateButton(string pCaption, RoutedEventHandler pClick)
        {
            var button = new Button { Content = pCaption, Margin = new Thickness(0, 6, 0, 0), Padding = new Thickness(8, 2, 8, 2), HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 90 };
            button.Click += pClick;
            return button;
        }

        private static UIElement Row(string pLabel, TextBox pTextBox)
        {
            var row = new DockPanel { Margin = new Thickness(0, 0, 0, 4) };
            var label = new Label { Content = pLabel, Width = 90, Target = pTextBox };
            DockPanel.SetDock(label, Dock.Left);
            row.Children.Add(label);
            row.Children.Add(pTextBox);
            return row;
        }

        private static StackPanel CreatePanel(params UIElement[] pChildren)
        {
            var panel = new StackPanel { Margin = new Thickness(6) };
            foreach (var child in pChildren)
                panel.Children.Add(child);
            return panel;
        }

        #endregion
    }
}
