/*
 * Custom syntax highlighting choice for the text editor: None or MailPlaceholder.
 */
namespace Cysaren.UI.Controls.MvvmTextEditor
{
    public enum CustomSyntaxHighlighting
    {
        None,
        MailPlaceholder
    }
}
