/*
 * Extends the DevExpress date editor so that, with ShowRelativeDescription on, its display text
 * comes from a DateTimeToRelativeDescriptionConverter and is refreshed once a second. All
 * instances share one background-priority timer. Each editor attaches its OnTimerTick handler only
 * while it is loaded and that converter is set, and detaches it on unload or when the converter
 * changes. CustomDateEditSettings mirrors the two properties and copies them onto a CustomDateEdit
 * when it is assigned to one.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Settings;
using Cysaren.ServerSentinel.GUI.Converters;


namespace Cysaren.ServerSentinel.GUI.Controls {
  public class CustomDateEdit : DateEdit {
    /// <summary>
    /// Started once in the static constructor and never stopped; a tick with no handlers attached
    /// does nothing.
    /// </summary>
    private static readonly DispatcherTimer s_RelativeDescriptionTimer = new DispatcherTimer(DispatcherPriority.Background) {
      Interval = TimeSpan.FromMilliseconds(1000)
    };

    static CustomDateEdit() {
      s_RelativeDescriptionTimer.Start();
    }

    public CustomDateEdit() {
      Loaded += OnEditLoaded;
      // Detaching on unload drops the static timer's reference to this editor; Loaded reattaches
      // it if the editor is shown again.
      Unloaded += (s, e) => s_RelativeDescriptionTimer.Tick -= OnTimerTick;
    }

    private void OnEditLoaded(object pSender, RoutedEventArgs pArgs) {
      // Removing first keeps the handler attached at most once when Loaded fires repeatedly;
      // removing a handler that is not attached does nothing.
      s_RelativeDescriptionTimer.Tick -= OnTimerTick;
      if (DisplayTextConverter is DateTimeToRelativeDescriptionConverter) {
        s_RelativeDescriptionTimer.Tick += OnTimerTick;
      }
    }

    public static readonly DependencyProperty ShowRelativeDescriptionProperty = DependencyProperty.Register(nameof(ShowRelativeDescription), typeof(bool), typeof(CustomDateEdit), new PropertyMetadata(OnShowRelativeDescriptionChanged));
    public bool ShowRelativeDescription {
      get { return (bool) GetValue(ShowRelativeDescriptionProperty); }
      set { SetValue(ShowRelativeDescriptionProperty, value); }
    }

    public static readonly DependencyProperty UseAbbreviationsProperty = DependencyProperty.Register(nameof(UseAbbreviations), typeof(bool), typeof(CustomDateEdit), new PropertyMetadata(OnUseAbbreviationsChanged));
    public bool UseAbbreviations {
      get { return (bool) GetValue(UseAbbreviationsProperty); }
      set { SetValue(UseAbbreviationsProperty, value); }
    }

    protected override BaseEditSettings CreateEditorSettings() {
      CustomDateEditSettings settings = new CustomDateEditSettings();
      settings.ApplyToEdit(this, true, EmptyDefaultEditorViewInfo.Instance);
      return settings;
    }

    private static void OnShowRelativeDescriptionChanged(DependencyObject pSender, DependencyPropertyChangedEventArgs pArgs) {
      CustomDateEdit dateTimeEdit = (CustomDateEdit) pSender;
      bool showRelativeDescription = (bool) pArgs.NewValue;

      // The new converter takes the current UseAbbreviations, so the two properties can be set in
      // either order; turning the option off sets the converter to null.
      dateTimeEdit.DisplayTextConverter = showRelativeDescription ? new DateTimeToRelativeDescriptionConverter { UseAbbreviations = dateTimeEdit.UseAbbreviations } : null;
    }

    private static void OnUseAbbreviationsChanged(DependencyObject pSender, DependencyPropertyChangedEventArgs pArgs) {
      CustomDateEdit dateTimeEdit = (CustomDateEdit) pSender;
      bool useAbbreviations = (bool) pArgs.NewValue;

      DateTimeToRelativeDescriptionConverter converter;
      // With no relative converter there is nothing to update; the value is read later, when
      // ShowRelativeDescription creates one.
      if ((converter = dateTimeEdit.DisplayTextConverter as DateTimeToRelativeDescriptionConverter) != null) {
        converter.UseAbbreviations = useAbbreviations;
      }
    }

    protected override void OnDisplayTextConverterChanged(IValueConverter pValueConverter) {
      base.OnDisplayTextConverterChanged(pValueConverter);

      // Before the editor is loaded nothing is attached here; OnEditLoaded attaches the handler on
      // load if this converter is still set. Any other converter, or null, detaches it.
      if (IsLoaded && pValueConverter is DateTimeToRelativeDescriptionConverter) {
        // The static timer keeps a reference to this instance while the handler is attached,
        // keeping the editor alive until it is unloaded or the converter is replaced.
        s_RelativeDescriptionTimer.Tick -= OnTimerTick;
        s_RelativeDescriptionTimer.Tick += OnTimerTick;
      }
      else {
        s_RelativeDescriptionTimer.Tick -= OnTimerTick;
      }
    }

    private void OnTimerTick(object pSender, EventArgs pArgs) {
      // Rebuilds the display text on every tick, so the converter's output is recomputed once a
      // second.
      ForceChangeDisplayText();
    }
  }

  public class CustomDateEditSettings : DateEditSettings {
    static CustomDateEditSettings() {
      // Registered without metadata, so both default to false and have no change callbacks; they
      // only carry values for AssignToEditCore.
      ShowRelativeDescriptionProperty = DependencyProperty.Register(nameof(ShowRelativeDescription), typeof(bool), typeof(CustomDateEditSettings));
      UseAbbreviationsProperty = DependencyProperty.Register(nameof(UseAbbreviations), typeof(bool), typeof(CustomDateEditSettings));

      // Pairs the edit type with this settings type, with a factory for each, so the editor
      // framework can create a CustomDateEdit from these settings.
      EditorSettingsProvider.Default.RegisterUserEditor2(typeof(CustomDateEdit), typeof(CustomDateEditSettings), s => new CustomDateEdit(), () => new CustomDateEditSettings());
    }

    private static readonly DependencyProperty ShowRelativeDescriptionProperty;

    public bool ShowRelativeDescription {
      get { return (bool) GetValue(ShowRelativeDescriptionProperty); }
      set { SetValue(ShowRelativeDescriptionProperty, value); }
    }

    private static readonly DependencyProperty UseAbbreviationsProperty;

    public bool UseAbbreviations {
      get { return (bool) GetValue(UseAbbreviationsProperty); }
      set { SetValue(UseAbbreviationsProperty, value); }
    }

    protected override void AssignToEditCore(IBaseEdit pEdit) {
      base.AssignToEditCore(pEdit);

      CustomDateEdit edit;
      // Settings applied to any other editor type get only the base behaviour.
      if ((edit = pEdit as CustomDateEdit) == null) return;

      SetValueFromSettings(ShowRelativeDescriptionProperty, () => edit.ShowRelativeDescription = ShowRelativeDescription);
      SetValueFromSettings(UseAbbreviationsProperty, () => edit.UseAbbreviations = UseAbbreviations);
    }
  }
}
