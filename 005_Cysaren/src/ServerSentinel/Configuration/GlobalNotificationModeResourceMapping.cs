/*
 * Gives the GlobalNotificationMode values AllSensors and SelectedOnly localized display names read
 * from GlobalNotificationModeResources when the mapping is constructed.
 */
using Jam.ResourceUtils;
using System.Windows;

namespace Cysaren.ServerSentinel.Configuration {
  /// <summary>
  /// Resource Mapping for <see cref="GlobalNotificationMode"/>.
  /// </summary>
  public class GlobalNotificationModeResourceMapping : ResourceMapping<GlobalNotificationMode> {

    public GlobalNotificationModeResourceMapping() : base() {

      // The resource property looks strings up with GlobalNotificationModeResources.Culture, so
      // that culture decides the language.
      Member(GlobalNotificationMode.AllSensors, i => {

        i.DisplayName = GlobalNotificationModeResources.AllSensorsResource;
      });

      Member(GlobalNotificationMode.SelectedOnly, i => {

        i.DisplayName = GlobalNotificationModeResources.SelectedOnlyResource;
      });
    }
  }
}
