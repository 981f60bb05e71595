/*
 * Maps property metadata to a row DataTemplate, looked up by resource key from the element's
 * resources. SelectPropertyTemplate checks the property type first (flag enums and enum
 * collections, then plain enums, booleans and time spans). Next it checks the metadata's
 * AdditionalSettings and then whether an ItemsSource is present, returning null when nothing
 * matches. Email and host settings branch further in their own helpers. FindResource throws when a
 * key is missing, while keys fetched with TryFindResource yield null instead.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Metadata;


namespace Cysaren.ServerSentinel.GUI.Controls {
  public class RowTemplateSelector : DataTemplateSelector {
    public DataTemplate EmptyItemTemplate { get; set; }

    private static DataTemplate SelectPropertyTemplate(DependencyObject pContainer, FrameworkElement pElement, IPropertyMetadata pMetadata) {
      ContentPresenter presenter = pContainer as ContentPresenter;
      // A presenter not named PART_Row (compared case-insensitively) always gets the generic
      // property template and skips every check below; a container that is not a ContentPresenter
      // goes on to them.
      if (presenter != null && !string.Equals(presenter.Name, "PART_Row", StringComparison.OrdinalIgnoreCase)) {
        return pElement.FindResource("RowTemplate_Property") as DataTemplate;
      }

      Type propertyType = pMetadata.PropertyType;

      // A [Flags] enum, or a generic type implementing ICollection<> whose first type argument is
      // an enum, gets the flag template. This test must come before the plain enum test, which
      // would otherwise catch flag enums.
      if ((propertyType.IsEnum && propertyType.IsDefined(typeof(FlagsAttribute), false))
          || (propertyType.IsGenericType && propertyType.ImplementsInterface(typeof(ICollection<>)) && propertyType.GetGenericArguments()[0].IsEnum)) {
        return pElement.FindResource("RowTemplate_FlagEnumProperty") as DataTemplate;
      }

      if (propertyType.IsEnum) {
        return pElement.FindResource("RowTemplate_EnumProperty") as DataTemplate;
      }

      if (propertyType == typeof(bool) || propertyType == typeof(bool?)) {
        return pElement.FindResource("RowTemplate_BooleanProperty") as DataTemplate;
      }

      if (propertyType == typeof(TimeSpan) || propertyType == typeof(TimeSpan?)) {
        return pElement.FindResource("RowTemplate_TimeSpanProperty") as DataTemplate;
      }

      EmailSettings emailSettings;
      if ((emailSettings = pMetadata.AdditionalSettings as EmailSettings) != null) {
        return SelectEmailTemplate(pElement, emailSettings);
      }

      HostSettings hostSettings;
      if ((hostSettings = pMetadata.AdditionalSettings as HostSettings) != null) {
        return SelectHostTemplate(pElement, hostSettings);
      }

      // The ItemsSource checks send numeric, path and text properties that have a fixed set of
      // values to the limited-range template instead; password settings have no such check.
      if (pMetadata.AdditionalSettings is NumericSettings && pMetadata.ItemsSource == null) {
        return pElement.TryFindResource("RowTemplate_NumericProperty") as DataTemplate;
      }

      if (pMetadata.AdditionalSettings is PasswordSettings) {
        return pElement.TryFindResource("RowTemplate_PasswordProperty") as DataTemplate;
      }

      if (pMetadata.AdditionalSettings is PathSettings && pMetadata.ItemsSource == null) {
        return pElement.TryFindResource("RowTemplate_PathProperty") as DataTemplate;
      }

      if (pMetadata.AdditionalSettings is TextSettings && pMetadata.ItemsSource == null) {
        return pElement.TryFindResource("RowTemplate_StringProperty") as DataTemplate;
      }

      if (pMetadata.ItemsSource != null) {
        return pElement.FindResource("RowTemplate_LimitedRangeProperty") as DataTemplate;
      }

      return null;
    }

    private static DataTemplate SelectEmailTemplate(FrameworkElement pElement, EmailSettings pSettings) {
      if (pSettings.AllowMultipleAddresses) {
        return pElement.FindResource("RowTemplate_EmailMultipleProperty") as DataTemplate;
      }
      return pElement.FindResource("RowTemplate_EmailProperty") as DataTemplate;
    }

    private static DataTemplate SelectHostTemplate(FrameworkElement pElement, HostSettings pSettings) {
      // When both flags are set, multiple hosts win over the IP-only flag.
      if (pSettings.AllowMultipleHosts) {
        return pElement.FindResource("RowTemplate_HostMultipleProperty") as DataTemplate;
      }
      if (pSettings.AllowIpAddressesOnly) {
        return pElement.FindResource("RowTemplate_IpAddressMultipleProperty") as DataTemplate;
      }
      return pElement.FindResource("RowTemplate_HostProperty") as DataTemplate;
    }
  }
}
