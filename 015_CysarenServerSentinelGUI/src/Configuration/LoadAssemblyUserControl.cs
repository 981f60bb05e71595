/*
 * Shows each module loaded in the current process with its file version and its last write time in
 * a details list view. Nothing here is editable, so SaveSettings does nothing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
   public partial class LoadAssemblyUserControl : UserControl, IConfigureSettings
   {
      #region Constructors

      public LoadAssemblyUserControl()
      {
         InitializeComponent();
      }

      #endregion

      #region IConfigureSettings Members

      public void LoadSettings()
      {
         //load Loaded libraries
         listViewProcessLibraries.Items.Clear();
         foreach (ProcessModule p in Process.GetCurrentProcess().Modules)
         {
            ListViewItem item = new ListViewItem();
            item.Text = p.ModuleName;

            FileVersionInfo info = p.FileVersionInfo;
            String version = String.Format(CultureInfo.CurrentCulture, "{0}.{1}.{2}.{3}", info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
            item.SubItems.Add(version);

            // The file's last write time in local time, formatted for the current culture.
            DateTime infoDate = File.GetLastWriteTime(p.FileName);
            String date = infoDate.ToString(CultureInfo.CurrentCulture);
            item.SubItems.Add(date);

            listViewProcessLibraries.Items.Add(item);
         }
      }

      public void SaveSettings()
      {
      }

      #endregion
   }
}
