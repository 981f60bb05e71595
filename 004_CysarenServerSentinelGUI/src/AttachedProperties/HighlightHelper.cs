/*
 * Attached properties that let markup push a highlight string and a highlight criteria into a
 * DevExpress TextEdit. When either attached value changes, its callback casts the target to
 * TextEdit and writes the new value into the editor's own HighlightedText or
 * HighlightedTextCriteria member. The callback finds that member by passing a member lambda to
 * GetPropertyInfo and calls SetValue on the result. The two properties are independent: setting
 * one never touches the other.
 */
using System.Linq.Expressions;
using System.Windows;

using DevExpress.Xpf.Editors;

using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.AttachedProperties
{
    public static class HighlightHelper
    {
        /// <summary>
        /// The default is null, and WPF runs the change callback only when the effective value
        /// really changes, so setting null on an element that never had a value does not reach the
        /// editor.
        /// </summary>
        public static readonly DependencyProperty HightlightedTextProperty =
            DependencyProperty.RegisterAttached("HightlightedText",
                                                typeof(string),
                                                typeof(HighlightHelper),
                                                new UIPropertyMetadata(null, onHighlightedTextPropertyChanged));

        /// <summary>
        /// The default is default(HighlightedTextCriteria), so assigning that same value first
        /// leaves the editor's criteria untouched, because no change callback fires.
        /// </summary>
        public static readonly DependencyProperty HightlightedTextCriteriaProperty =
            DependencyProperty.RegisterAttached("HightlightedTextCriteria",
                                                typeof(HighlightedTextCriteria),
                                                typeof(HighlightHelper),
                                                new UIPropertyMetadata(default(HighlightedTextCriteria), onHighlightedTextCriteriaPropertyChanged));

        public static string GetHightlightedText(DependencyObject pDependencyObject)
        {
            return (string) pDependencyObject.GetValue(HightlightedTextProperty);
        }

        public static void SetHightlightedText(DependencyObject pDependencyObject, string pHighlightText)
        {
            pDependencyObject.SetValue(HightlightedTextProperty, pHighlightText);
        }

        public static HighlightedTextCriteria GetHighlightedTextCriteria(DependencyObject pDependencyObject)
        {
            return (HighlightedTextCriteria) pDependencyObject.GetValue(HightlightedTextCriteriaProperty);
        }

        public static void SetHighlightedTextCriteria(DependencyObject pDependencyObject,
                                                      HighlightedTextCriteria pCriteria)
        {
            pDependencyObject.SetValue(HightlightedTextCriteriaProperty, pCriteria);
        }

        private static void onHighlightedTextPropertyChanged(DependencyObject pDependencyObject,
                                                      DependencyPropertyChangedEventArgs pArgs)
        {
            // The cast makes TextEdit, or a subclass, the only valid target: attaching this
            // property to any other element throws InvalidCastException as soon as a value is set.
            setHighlightedText((TextEdit) pDependencyObject, (string) pArgs.NewValue);
        }

        private static void onHighlightedTextCriteriaPropertyChanged(DependencyObject pDependencyObject,
                                                    DependencyPropertyChangedEventArgs pArgs)
        {
            // This has the same TextEdit-only precondition as the highlight text callback.
            setHighlightedTextCriteria((TextEdit) pDependencyObject, (HighlightedTextCriteria) pArgs.NewValue);
        }

        private static void setHighlightedText(TextEdit pTextEdit, string pHighlightText)
        {
            // The member is picked by a lambda rather than a string name, and SetValue then
            // assigns the new value on this particular editor instance.
            var lPropertyInfo = pTextEdit.GetPropertyInfo(x => x.HighlightedText);
            lPropertyInfo.SetValue(pTextEdit, pHighlightText);
        }

        private static void setHighlightedTextCriteria(TextEdit pTextEdit, HighlightedTextCriteria pCriteria)
        {
            var lPropertyInfo = pTextEdit.GetPropertyInfo(x => x.HighlightedTextCriteria);
            lPropertyInfo.SetValue(pTextEdit, pCriteria);
        }

    }
}
