/*
 * Picks a details-view row template: executable metadata gets the executable row, anything else
 * the read-only row, and containers that are not FrameworkElements go to the base selector.
 */
using System.Windows;
using Cysaren.ServerSentinel.Metadata;


namespace Cysaren.ServerSentinel.GUI.Controls {
  public class DetailsViewRowTemplateSelector : SentinelRowTemplateSelector {
    public override DataTemplate SelectTemplate(object pItem, DependencyObject pContainer) {
      FrameworkElement element = pContainer as FrameworkElement;
      if (element == null) return base.SelectTemplate(pItem, pContainer);

      if (pItem is IExecutableMetadata) {
        return element.FindResource("RowTemplate_Executable") as DataTemplate;
      }

      return element.TryFindResource("RowTemplate_ReadOnly") as DataTemplate;
    }
  }
}
