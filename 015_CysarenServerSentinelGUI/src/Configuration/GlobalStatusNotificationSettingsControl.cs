/*
 * A settings panel for signal-light notification of the global status: a check box turns it on, a
 * combo box picks a GlobalNotificationMode, and a sorted checked list selects sensors. Outside the
 * designer, the constructor fills the list from the sensor repository of the watch configuration.
 * LoadSettings copies Settings.Service.General into the controls and SaveSettings writes them
 * back, matching and storing sensors by Guid. Two change handlers enable the sensor list and its
 * three bulk buttons only while signal lights are on and the mode is not AllSensors.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Sensors;

using DevExpress.Xpf.Core;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
   /// <summary>
   /// Represents a user control for specifying settings related to the notification
   /// of the global status.
   /// </summary>
   /// <threadsafety instance="false" static="false" />
   public sealed partial class GlobalStatusNotificationSettingsControl : UserControl
   {

      #region Properties

      /// <summary>
      /// Gets a value indicating if the control is being shown in the WinForms designer.
      /// </summary>
      public bool IsInDesignMode
      {
         get
         {
            // DesignMode depends on the control's site, which is not yet assigned while the
            // constructor runs, so the designer host service and the license manager's usage mode
            // are checked as well.
            return DesignMode || GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
         }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of <c>GlobalStatusNotificationSettingsControl</c>.
      /// </summary>
      public GlobalStatusNotificationSettingsControl()
      {
         InitializeComponent();
         // In the designer the control stops here, so it never reads the running data model or
         // sets up the list.
         if (IsInDesignMode) return;

         // The null Sensor only supplies the type for the lambda; the result is the property name
         // as a string, so each list item shows its Name.
         sensorCheckedListBox.DisplayMember = ((Sensor)null).GetPropertyName(x => x.Name);

         // The list is sorted, so index i in the loops below follows alphabetical order, not
         // repository order.
         sensorCheckedListBox.Items.AddRange(DataModel.Service.WatchConfig.Instance.SensorRepository.ToArray());
         modeEnumComboBox.EnumType = typeof(GlobalNotificationMode);
      }

      #endregion

      #region Methods

      #region Private Methods

      private void selectAllButton_Click(object sender, EventArgs e)
      {
         for (int i = 0; i < sensorCheckedListBox.Items.Count; ++i)
         {
            sensorCheckedListBox.SetItemChecked(i, true);
         }
      }

      private void selectNoneButton_Click(object sender, EventArgs e)
      {
         for (int i = 0; i < sensorCheckedListBox.Items.Count; ++i)
         {
            sensorCheckedListBox.SetItemChecked(i, false);
         }
      }

      private void invertSelectionButton_Click(object sender, EventArgs e)
      {
         for (int i = 0; i < sensorCheckedListBox.Items.Count; ++i)
         {
            if (sensorCheckedListBox.GetItemChecked(i))
            {
               sensorCheckedListBox.SetItemCheckState(i, CheckState.Unchecked);
            }
            else
            {
               sensorCheckedListBox.SetItemCheckState(i, CheckState.Checked);
            }
         }
      }

      private void useSignalLightsCheckBox_CheckedChanged(object sender, EventArgs e)
      {
         bool useSignalLights = useSignalLightsCheckBox.Checked;
         // Example: with the box checked and the mode set to AllSensors, the combo box stays
         // enabled while the list and the three buttons are disabled.
         bool showModeOfNotification = useSignalLights && (GlobalNotificationMode)modeEnumComboBox.SelectedEnum != GlobalNotificationMode.AllSensors;
         modeEnumComboBox.Enabled = useSignalLights;
         sensorCheckedListBox.Enabled = showModeOfNotification;
         selectAllButton.Enabled = showModeOfNotification;
         selectNoneButton.Enabled = showModeOfNotification;
         invertSelectionButton.Enabled = showModeOfNotification;
      }

      private void LabelModeOfNotificationEnum_SelectedIndexChanged(object sender, EventArgs e)
      {
         bool showModeOfNotification = (GlobalNotificationMode)modeEnumComboBox.SelectedEnum != GlobalNotificationMode.AllSensors;
         sensorCheckedListBox.Enabled = showModeOfNotification;
         selectAllButton.Enabled = showModeOfNotification;
         selectNoneButton.Enabled = showModeOfNotification;
         invertSelectionButton.Enabled = showModeOfNotification;
      }

      #endregion

      #endregion

      #region Settings Members

      /// <summary>
      /// Loads the settings.
      /// </summary>
      public void LoadSettings()
      {
         // Assigning Checked raises CheckedChanged when the value changes, which updates the
         // enabled state of the other controls.
         useSignalLightsCheckBox.Checked = Settings.Service.General.SignalLightNotification;

         for (int i = 0; i < sensorCheckedListBox.Items.Count; i++)
         {
            Sensor s = sensorCheckedListBox.Items[i] as Sensor;

            // An item is checked when its Guid is in the stored set.
            if (Settings.Service.General.SensorsForSignalLight.Contains(s.Guid))
            {
               sensorCheckedListBox.SetItemChecked(i, true);
            }
         }

         // Assigning the mode can raise SelectedIndexChanged, which updates the list's enabled
         // state.
         modeEnumComboBox.SelectedEnum = Settings.Service.General.SignalLightNotificationMode;
      }

      /// <summary>
      /// Saves the settings.
      /// </summary>
      public void SaveSettings()
      {
         Settings.Service.General.SignalLightNotification = useSignalLightsCheckBox.Checked;

         // The set is cleared first, so after saving it holds exactly the Guids of the currently
         // checked sensors.
         Settings.Service.General.SensorsForSignalLight.Clear();
         foreach (Sensor s in sensorCheckedListBox.CheckedItems)
         {
            Settings.Service.General.SensorsForSignalLight.Add(s.Guid);
         }

         Settings.Service.General.SignalLightNotificationMode = (GlobalNotificationMode)modeEnumComboBox.SelectedEnum;
      }

      #endregion
   }
}
