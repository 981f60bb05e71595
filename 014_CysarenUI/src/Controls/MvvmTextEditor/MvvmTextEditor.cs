/*
 * Wraps the AvalonEdit text editor so its text, selection, encoding, highlighting and file path
 * can be bound from WPF view models. A two-way Text dependency property is kept in step with the
 * editor's own text: edits copy the inner text into the property, and property changes write back
 * only when the values differ, so the two never loop. Setting FilePath to an existing file loads
 * it, and the Open command does this by setting FilePath. The Save command writes the text, marks
 * the undo stack as the saved state and then sets FilePath. When the highlighting is named "XML",
 * folding is added on the first text change and refreshed on each later change.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cysaren.ExtensionMethods;
using Jam.IO;
using Cysaren.UI.Controls.FindAndReplaceWindow;
using Cysaren.UI.Controls.MvvmTextEditor.SyntaxHighlightingDefinitions;
using ICharp = ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Highlighting;
using Microsoft.Win32;

namespace Cysaren.UI.Controls.MvvmTextEditor
{
    public sealed class MvvmTextEditor : ICharp.TextEditor, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Resource name handed to SyntaxDefinitionFromResourceLoader when CustomSyntaxHighlighting
        /// is MailPlaceholder.
        /// </summary>
        private const string SYNTAX_DEFINITION = "MailPlaceholderSyntaxHighlighter.xshd";

        #region Properties

        /// <summary>
        /// Binds two-way by default, so a view model bound to Text receives user edits with no Mode
        /// set in the binding.
        /// </summary>
        public static readonly DependencyProperty
            TextProperty =
                DependencyProperty.Register("Text",
                                            typeof (string),
                                            typeof (MvvmTextEditor),
                                            new FrameworkPropertyMetadata(string.Empty,
                                                                          FrameworkPropertyMetadataOptions
                                                                              .BindsTwoWayByDefault,
                                                                          TextChangedInternalCallback));

        /// <summary>
        /// Its callback loads a highlighting definition only for MailPlaceholder; the default None
        /// loads nothing.
        /// </summary>
        public static readonly DependencyProperty CustomSyntaxHighlightingProperty =
            DependencyProperty.Register("CustomSyntaxHighlighting",
                                        typeof (CustomSyntaxHighlighting),
                                        typeof (MvvmTextEditor),
                                        new FrameworkPropertyMetadata(CustomSyntaxHighlighting.None,
                                                                      CustomSyntaxHighlightingChangedInternalCallback));

        /// <summary>
        /// Backs ReplaceTabVisible; Find passes its negation to FindReplaceDialog.Show, while
        /// Replace ignores it.
        /// </summary>
        public static readonly DependencyProperty cReplaceTabVisible = DependencyProperty.Register("ReplaceTabVisible",
            typeof(bool),
            typeof(MvvmTextEditor),
            new PropertyMetadata(true));

        #region FilePath

        /// <summary>
        /// WPF runs the callback only when the value actually changes, so assigning the same path
        /// again does not reload the file.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath",
                                                                                                 typeof (string),
                                                                                                 typeof (MvvmTextEditor),
                                                                                                 new FrameworkPropertyMetadata
                                                                                                     (
                                                                                                     string.Empty,
                                                                                                     FilePathChangedCallback
                                                                                                     ));

        #endregion

        #region DynamicSyntaxHighlighting

        /// <summary>
        /// No metadata is given, so the default is false and UpdateFromFilePath leaves
        /// SyntaxHighlighting alone unless this is set.
        /// </summary>
        public static readonly DependencyProperty DynamicSyntaxHighlightingProperty =
            DependencyProperty.Register("DynamicSyntaxHighlighting", typeof (bool), typeof (MvvmTextEditor));

        #endregion

        #region Encoding

        /// <summary>
        /// Its callback copies the value into the base editor's Encoding, and Save writes the file
        /// with this value.
        /// </summary>
        public static readonly DependencyProperty EncodingProperty = DependencyProperty.Register("Encoding",
                                                                                                 typeof (Encoding),
                                                                                                 typeof (MvvmTextEditor),
                                                                                                 new FrameworkPropertyMetadata
                                                                                                     (Encoding.Unicode,
                                                                                                     EncodingChangedCallback
                                                                                                     ));

        #endregion

        #region AllowSaving

        /// <summary>
        /// Save stays disabled while this is false, which is the default; SaveCanExecute also needs
        /// unsaved changes.
        /// </summary>
        public static readonly DependencyProperty AllowSavingProperty =
            DependencyProperty.Register("AllowSaving", typeof (bool), typeof (MvvmTextEditor), new PropertyMetadata(false));

        #endregion

        #region AllowOpening

        /// <summary>
        /// OpenCanExecute returns this value directly, so Open is disabled unless a binding or a
        /// setter turns it on.
        /// </summary>
        public static readonly DependencyProperty AllowOpeningProperty =
            DependencyProperty.Register("AllowOpening", typeof (bool), typeof (MvvmTextEditor), new PropertyMetadata(false));

        #endregion

        #region DefaultExtension

        /// <summary>
        /// Used only when Save has no FilePath and has to ask for a file name.
        /// </summary>
        public static readonly DependencyProperty DefaultExtensionProperty = DependencyProperty.Register(
            "DefaultExtension", typeof (string), typeof (MvvmTextEditor));

        #endregion

        #region EnableHyperlinks

        /// <summary>
        /// The two hyperlink callbacks copy their value into the editor Options, and they run only
        /// on a change, so Options is untouched while both properties stay true.
        /// </summary>
        public static readonly DependencyProperty EnableHyperlinksProperty =
            DependencyProperty.Register("EnableHyperlinks", typeof (bool), typeof (MvvmTextEditor),
                                        new FrameworkPropertyMetadata(true, EnableHyperlinksChangedCallback));

        public static readonly DependencyProperty EnableEmailHyperlinksProperty =
            DependencyProperty.Register("EnableEmailHyperlinks", typeof(bool), typeof(MvvmTextEditor),
                new FrameworkPropertyMetadata(true, EnableEmailHyperlinksChangedCallback));

        #endregion                              

        #endregion

        /// <summary>
        /// Null until the first text change made under "XML" highlighting; installed once and
        /// reused after that.
        /// </summary>
        private FoldingManager _foldingManager;

        #endregion

        #region .ctor

        static MvvmTextEditor()
        {
            // Class-level bindings, so every instance handles these routed commands without
            // per-instance setup.
            CommandManager.RegisterClassCommandBinding(typeof(MvvmTextEditor),
                                                       new CommandBinding(ApplicationCommands.Find,
                                                                          Find));
            CommandManager.RegisterClassCommandBinding(typeof(MvvmTextEditor),
                                                       new CommandBinding(ApplicationCommands.Replace,
                                                                          Replace));
            CommandManager.RegisterClassCommandBinding(typeof (MvvmTextEditor),
                                                       new CommandBinding(ApplicationCommands.Open,
                                                                          Open,
                                                                          OpenCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof (MvvmTextEditor),
                                                       new CommandBinding(ApplicationCommands.Save, Save,
                                                                          SaveCanExecute));
        }

        /// <summary>
        /// One strategy per editor, reused on every text change while the highlighting is XML.
        /// </summary>
        private readonly XmlFoldingStrategy _xmlFoldingStrategy = new XmlFoldingStrategy();

        public MvvmTextEditor()
            : base()
        {
            // Selection changes do not pass through the SelectedText or SelectionStart setters, so
            // both are announced here to keep bindings current.
            TextArea.SelectionChanged += (d, e) =>
            {
                RaisePropertyChanged("SelectedText");

                RaisePropertyChanged("SelectionStart");
            };

            Encoding = Encoding.Unicode;

            // Copies each editor edit into the dependency property; TextChangedInternal then sees
            // the texts are equal and does not write back, which stops the loop.
            TextChanged += (x, y) => Text = base.Text;

            FontSize = 13d;
            FontFamily = new FontFamily("Consolas");
        }

        #endregion

        #region Custom properties

        #region SelectedText

        /// <summary>
        /// Hides the base property to add change notification; the setter ignores null and
        /// unchanged values.
        /// </summary>
        public string SelectedText
        {
            get { return base.SelectedText; }

            set
            {
                if (null == value) return;

                if (value.Equals(base.SelectedText)) return;

                base.SelectedText = value;

                RaisePropertyChanged("SelectedText");
            }
        }

        #endregion

        #region SelectionStart

        public int SelectionStart
        {
            get { return base.SelectionStart; }

            set
            {
                if (value.Equals(base.SelectionStart)) return;

                base.SelectionStart = value;

                RaisePropertyChanged("SelectionStart");
            }
        }

        #endregion

        #region Text

        /// <summary>
        /// Hides the base Text; reads and writes the dependency property, and TextChangedInternal
        /// keeps the base document in step with it.
        /// </summary>
        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void TextChangedInternalCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newValue = e.NewValue as string;

            ((MvvmTextEditor) d).TextChangedInternal(newValue);
        }

        /// <summary>
        /// Runs for both directions of sync, so folding refreshes whether the change came from the
        /// binding or from typing.
        /// </summary>
        private void TextChangedInternal(string newValue)
        {
            // Only a real difference is written; writing on every call would raise TextChanged
            // again and re-enter through the constructor handler.
            if (base.Text != newValue)
                base.Text = newValue;

            // Folding is only maintained for the built-in XML definition; under any other
            // highlighting, or none, the method stops here.
            if (null == SyntaxHighlighting || !SyntaxHighlighting.Name.Equals("XML"))
                return;

            if (null == _foldingManager)
                _foldingManager = FoldingManager.Install(TextArea);

            _xmlFoldingStrategy.UpdateFoldings(_foldingManager, Document);
        }

        #endregion

        #region CustomSyntaxHighlighting

        public CustomSyntaxHighlighting CustomSyntaxHighlighting
        {
            get { return (CustomSyntaxHighlighting) GetValue(CustomSyntaxHighlightingProperty); }
            set { SetValue(CustomSyntaxHighlightingProperty, value); }
        }
        public bool ReplaceTabVisible
        {
            get { return (bool)GetValue(cReplaceTabVisible); }
            set { SetValue(cReplaceTabVisible, value); }
        }

        /// <summary>
        /// For None or any value other than MailPlaceholder the file name is empty and the method
        /// returns, so the current SyntaxHighlighting is left as it is.
        /// </summary>
        private static void CustomSyntaxHighlightingChangedInternalCallback
            (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var customSyntaxHighlighting = (CustomSyntaxHighlighting) e.NewValue;

            string syntaxFileName;

            switch (customSyntaxHighlighting)
            {
                default:
                    syntaxFileName = string.Empty;
                    break;

                case CustomSyntaxHighlighting.MailPlaceholder:
                    syntaxFileName = SYNTAX_DEFINITION;
                    break;
            }

            if (syntaxFileName.IsNullOrEmpty())
                return;

            var syntax = SyntaxDefinitionFromResourceLoader.LoadHighlightingDefinition(syntaxFileName);

            // If loading returns null, the previous highlighting stays in place.
            if (null != syntax)
                (d as MvvmTextEditor).SyntaxHighlighting = syntax;
        }

        #endregion

        #region FilePath

        public string FilePath
        {
            get { return (string) GetValue(FilePathProperty); }
            set { SetValue(FilePathProperty, value); }
        }

        /// <summary>
        /// Null or empty paths are ignored, so clearing FilePath leaves the loaded text as it is.
        /// </summary>
        private static void FilePathChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mmTextEditor = d as MvvmTextEditor;

            if (null == mmTextEditor)
                return;

            var filePath = e.NewValue as string;

            if (filePath.IsNotNullOrEmpty())
                mmTextEditor.UpdateFromFilePath(filePath);
        }

        #endregion

        #region DynamicSyntaxHighlighting

        public bool DynamicSyntaxHighlighting
        {
            get { return (bool) GetValue(DynamicSyntaxHighlightingProperty); }
            set { SetValue(DynamicSyntaxHighlightingProperty, value); }
        }

        #endregion

        #region Encoding

        private static void EncodingChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var encodingBox = d as MvvmTextEditor;

            var encoding = e.NewValue as Encoding;

            encodingBox.UpdateEncoding(encoding);
        }

        /// <summary>
        /// Keeps the inherited Encoding the same as the dependency property so both agree.
        /// </summary>
        private void UpdateEncoding(Encoding encoding)
        {
            base.Encoding = encoding;
        }

        public Encoding Encoding
        {
            get { return (Encoding) GetValue(EncodingProperty); }
            set { SetValue(EncodingProperty, value); }
        }

        #endregion

        #region AllowSaving

        public bool AllowSaving
        {
            get { return (bool) GetValue(AllowSavingProperty); }
            set { SetValue(AllowSavingProperty, value); }
        }

        #endregion

        #region AllowOpening

        public bool AllowOpening
        {
            get { return (bool) GetValue(AllowOpeningProperty); }
            set { SetValue(AllowOpeningProperty, value); }
        }

        #endregion

        #region DefaultExtension

        public string DefaultExtension
        {
            get { return (string) GetValue(DefaultExtensionProperty); }
            set { SetValue(DefaultExtensionProperty, value); }
        }

        #endregion

        #region EnableHyperlinks

        private static void EnableHyperlinksChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newValue = (bool) e.NewValue;

            var mvvmTextEditor = d as MvvmTextEditor;

            if (null != mvvmTextEditor)
                mvvmTextEditor.Options.EnableHyperlinks = newValue;
        }

        public bool EnableHyperlinks
        {
            get { return (bool) GetValue(EnableHyperlinksProperty); }
            set { SetValue(EnableHyperlinksProperty, value); }
        }

        #endregion

        #region EnableEmailHyperlinks

        private static void EnableEmailHyperlinksChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newValue = (bool)e.NewValue;

            var mvvmTextEditor = d as MvvmTextEditor;

            if (null != mvvmTextEditor)
                mvvmTextEditor.Options.EnableEmailHyperlinks = newValue;
        }

        public bool EnableEmailHyperlinks
        {
            get { return (bool)GetValue(EnableEmailHyperlinksProperty); }
            set { SetValue(EnableEmailHyperlinksProperty, value); }
        }

        #endregion

        #endregion

        #region Overrides

        /// <summary>
        /// Raises PropertyChanged for "Text" before handing over to the base implementation.
        /// </summary>
        protected override void OnTextChanged(EventArgs pE)
        {
            RaisePropertyChanged("Text");

            base.OnTextChanged(pE);
        }

        #endregion

        /// <summary>
        /// Public so callers can announce other properties; with no subscribers, nothing happens.
        /// </summary>
        public void RaisePropertyChanged(string pRoperty)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(pRoperty));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Command methods

        /// <summary>
        /// ReplaceTabVisible is negated before it is passed to FindReplaceDialog.Show.
        /// </summary>
        private static void Find(object d, ExecutedRoutedEventArgs e)
        {
            var mmTextEditor = d as MvvmTextEditor;

            FindReplaceDialog.Show(mmTextEditor, false, !mmTextEditor.ReplaceTabVisible);
        }

        private static void Replace(object d, ExecutedRoutedEventArgs e)
        {
            FindReplaceDialog.Show(d as MvvmTextEditor, true, false);
        }

        #region File specification

        /// <summary>
        /// The file is not read here; setting FilePath triggers FilePathChangedCallback, which
        /// calls UpdateFromFilePath.
        /// </summary>
        private static void Open(object d, ExecutedRoutedEventArgs e)
        {
            var mmTextEditor = d as MvvmTextEditor;

            if (null == mmTextEditor) return;

            OpenFileDialog openFileDialog = new OpenFileDialog {CheckFileExists = true};

            // Starts the dialog in the current file's folder only when there is a path and
            // Paths.IsValid accepts it.
            if (mmTextEditor.FilePath.IsNotNullOrEmpty())
            {
                if (Paths.IsValid(mmTextEditor.FilePath))
                    openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(mmTextEditor.FilePath);
            }

            bool? result = openFileDialog.ShowDialog();

            // ShowDialog returns null or false on cancel; only an explicit true changes FilePath.
            if (result.HasValue && result.Value)
                mmTextEditor.FilePath = openFileDialog.FileName;
        }

        private static void OpenCanExecute(object d, CanExecuteRoutedEventArgs e)
        {
            MvvmTextEditor mmTextEditor;

            if (null == (mmTextEditor = d as MvvmTextEditor))
            {
                e.CanExecute = false;

                return;
            }

            e.CanExecute = mmTextEditor.AllowOpening;
        }

        /// <summary>
        /// Returns without changes if the file does not exist, so the current text is kept.
        /// </summary>
        private void UpdateFromFilePath(string filePath)
        {
            bool exists = System.IO.File.Exists(filePath);

            if (!exists)
                return;

            // Clears the document before the highlighting may change, so the old text is not
            // rendered with the new definition.
            Text = string.Empty;

            string extension = System.IO.Path.GetExtension(filePath);

            extension = extension ?? string.Empty;

            // Example: "app.CONFIG" gives ".CONFIG", which the case-insensitive comparison maps to
            // XML, and folding then starts when Text is set below; ".cf" maps to C#; any other
            // extension uses HighlightingManager's extension lookup.
            if (extension.IsNotNullOrEmpty() && DynamicSyntaxHighlighting)
            {
                if (extension.Equals(".config", StringComparison.OrdinalIgnoreCase))
                    SyntaxHighlighting = HighlightingManager.Instance.GetDefinition("XML");
                else
                    if (extension.Equals(".cf", StringComparison.OrdinalIgnoreCase))
                    SyntaxHighlighting = HighlightingManager.Instance.GetDefinition("C#");
                else
                    SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(extension);
            }

            // Setting Text runs TextChangedInternal, which pushes the content into the document
            // and refreshes XML folding.
            Text = Files.ReadFromTxtFile(filePath);

            // Resets the modified flag, because loading counts as a change to the document.
            IsModified = false;
        }

        #endregion

        /// <summary>
        /// With no FilePath it asks for a name through SaveFileDialog and returns if the user
        /// cancels.
        /// </summary>
        private static void Save(object d, ExecutedRoutedEventArgs e)
        {
            MvvmTextEditor mmTextEditor = d as MvvmTextEditor;

            if (null == mmTextEditor) return;

            var filePath = mmTextEditor.FilePath;

            if (filePath.IsNullOrEmpty())
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                if (mmTextEditor.DefaultExtension.IsNotNullOrEmpty())
                    saveFileDialog.DefaultExt = mmTextEditor.DefaultExtension;

                var dialogResult = saveFileDialog.ShowDialog();

                if (!dialogResult.HasValue || !dialogResult.Value)
                    return;

                filePath = saveFileDialog.FileName;
            }

            Files.SaveToTxtFile(mmTextEditor.Text, filePath, true, false, mmTextEditor.Encoding);

            // After this SaveCanExecute returns false until the next edit moves the undo stack off
            // the saved point.
            mmTextEditor.Document.UndoStack.MarkAsOriginalFile();

            // For a new path the change callback reloads the just-written file through
            // UpdateFromFilePath; for the same path the value is unchanged and no callback runs.
            mmTextEditor.FilePath = filePath;
        }

        private static void SaveCanExecute(object d, CanExecuteRoutedEventArgs e)
        {
            MvvmTextEditor mmTextEditor;

            if (null == (mmTextEditor = d as MvvmTextEditor))
            {
                e.CanExecute = false;

                return;
            }

            // Enabled only when saving is allowed and the undo stack differs from the state last
            // marked as original.
            e.CanExecute = mmTextEditor.AllowSaving && !mmTextEditor.Document.UndoStack.IsOriginalFile;
        }

        #endregion
    }
}
