/*
 * Chooses row templates for property metadata, letting templates supplied by loaded libraries
 * decide first. Every library is asked for a template; a single match is used, while several
 * matches are logged as a warning and set aside. After that come fixed checks on the property type
 * (trigger collections, sensor state, sensor, credential subclasses, devices) and then on
 * AdditionalSettings, each picking a resource key. Anything left over, including items that are
 * not property metadata, goes to the base SelectTemplate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;


namespace Cysaren.ServerSentinel.GUI.Controls {
  public class SentinelRowTemplateSelector : RowTemplateSelector {
    private static readonly ILog s_Log = LogManager.GetLogger<SentinelRowTemplateSelector>();

    private readonly LibraryManager m_LibraryManager = LibraryManager.Instance;

    public override DataTemplate SelectTemplate(object pItem, DependencyObject pContainer) {
      FrameworkElement element = pContainer as FrameworkElement;
      if (element == null) return base.SelectTemplate(pItem, pContainer);

      IPropertyMetadata metadata = pItem as IPropertyMetadata;
      if (metadata == null) return base.SelectTemplate(pItem, pContainer);

      // Libraries whose GetDataTemplate result is null or not a DataTemplate drop out; every
      // library is queried each time a template is selected.
      List<DataTemplate> libraryTemplates = m_LibraryManager.Libraries
        .Select(pLibrary => pLibrary.GetDataTemplate(metadata) as DataTemplate)
        .Where(pTemplate => pTemplate != null)
        .ToList();

      // With two or more matches none is chosen, so the property falls through to the built-in
      // checks below instead of depending on library order.
      if (libraryTemplates.Count > 1) {
        s_Log.WarnFormat("Found more than one matching data template for property {0}.{1}", metadata.PropertyInfo.DeclaringType?.Name, metadata.PropertyInfo.Name);
      }
      else if (libraryTemplates.Count == 1) {
        return libraryTemplates.First();
      }

      // An exact type match: a property typed as List<TriggerBase> or another collection type does
      // not hit this branch.
      if (metadata.PropertyType == typeof(ICollection<Cysaren.ServerSentinel.Sensors.TriggerBase>)) {
        return element.FindResource("RowTemplate_TriggerProperty") as DataTemplate;
      }

      if (metadata.PropertyType == typeof(SensorState)) {
        return element.FindResource("RowTemplate_StatusProperty") as DataTemplate;
      }

      if (metadata.PropertyType == typeof(Sensor)) {
        return element.FindResource("RowTemplate_SensorProperty") as DataTemplate;
      }

      // IsSubclassOf is false for CredentialBase itself, so only derived types get the credential
      // template.
      if (metadata.PropertyType.IsSubclassOf(typeof(CredentialBase))) {
        return element.FindResource("RowTemplate_CredentialProperty") as DataTemplate;
      }

      if (metadata.PropertyType.ImplementsInterface(typeof(IDevice))) {
        return element.FindResource("RowTemplate_DeviceProperty") as DataTemplate;
      }

      if (metadata.AdditionalSettings is AttachmentSettings) {
        return element.FindResource("RowTemplate_AttachmentProperty") as DataTemplate;
      }

      if (metadata.AdditionalSettings is MacAddressSettings) {
        return element.FindResource("RowTemplate_MacAddressProperty") as DataTemplate;
      }

      if (metadata.AdditionalSettings is PhoneNumberSettings) {
        return element.FindResource("RowTemplate_PhoneNumberProperty") as DataTemplate;
      }

      if (metadata.AdditionalSettings is ServiceSettings) {
        return element.FindResource("RowTemplate_ServiceProperty") as DataTemplate;
      }

      if (metadata.AdditionalSettings is HttpSettings) {
        return element.FindResource("RowTemplate_HttpProperty") as DataTemplate;
      }

      if (metadata.AdditionalSettings is EventLogSettings) {
        return element.FindResource("RowTemplate_EventLogProperty") as DataTemplate;
      }

      return base.SelectTemplate(pItem, pContainer);
    }
  }
}
