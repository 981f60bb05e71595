using System.Windows;
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.GUI.AttachedProperties
{
	/// <summary>
	/// The label options: a colon after the text, and an access key before its first character.
	/// </summary>
	public static partial class TextOptions
	{
		private const string Colon = ":";
		private const string AccessKeyMarker = "_";

		private static void OnShowColonPropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pArgs)
		{
			// The colon is added to or taken from the end of the label's text.
			ChangeText(pDependencyObject, pText => pArgs.NewValue.Equals(true)
				? (pText.EndsWith(Colon) ? pText : pText + Colon)
				: (pText.EndsWith(Colon) ? pText.Substring(0, pText.Length - Colon.Length) : pText));
		}

		private static void OnUseAutomaticAccessKeyPropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pArgs)
		{
			// The first character becomes the access key unless the text names one already.
			ChangeText(pDependencyObject, pText => pArgs.NewValue.Equals(true)
				? (pText.Contains(AccessKeyMarker) ? pText : AccessKeyMarker + pText)
				: (pText.StartsWith(AccessKeyMarker) ? pText.Substring(AccessKeyMarker.Length) : pText));
		}

		/// <summary>
		/// Applies <paramref name="pChange"/> to the text of a Label with text content, an AccessText or a TextBlock.
		/// </summary>
		private static void ChangeText(DependencyObject pDependencyObject, System.Func<string, string> pChange)
		{
			switch (pDependencyObject)
			{
				case Label vLabel when vLabel.Content is string vContent:
					vLabel.Content = pChange(vContent);
					break;
				case AccessText vAccessText when vAccessText.Text != null:
					vAccessText.Text = pChange(vAccessText.Text);
					break;
				case TextBlock vTextBlock when vTextBlock.Text != null:
					vTextBlock.Text = pChange(vTextBlock.Text);
					break;
			}
		}
	}
}
