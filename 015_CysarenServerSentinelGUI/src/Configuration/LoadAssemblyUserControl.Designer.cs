namespace Cysaren.ServerSentinel.GUI.Configuration
{
   partial class LoadAssemblyUserControl
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadAssemblyUserControl));
         this.listViewProcessLibraries = new System.Windows.Forms.ListView();
         this.columnHdrAssembly = new System.Windows.Forms.ColumnHeader();
         this.columnHdrVersion = new System.Windows.Forms.ColumnHeader();
         this.columnHdrDate = new System.Windows.Forms.ColumnHeader();
         this.SuspendLayout();
         // 
         // listViewProcessLibraries
         // 
         resources.ApplyResources(this.listViewProcessLibraries, "listViewProcessLibraries");
         this.listViewProcessLibraries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHdrAssembly,
            this.columnHdrVersion,
            this.columnHdrDate});
         this.listViewProcessLibraries.FullRowSelect = true;
         this.listViewProcessLibraries.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
         this.listViewProcessLibraries.Name = "listViewProcessLibraries";
         this.listViewProcessLibraries.UseCompatibleStateImageBehavior = false;
         this.listViewProcessLibraries.View = System.Windows.Forms.View.Details;
         // 
         // columnHdrAssembly
         // 
         resources.ApplyResources(this.columnHdrAssembly, "columnHdrAssembly");
         // 
         // columnHdrVersion
         // 
         resources.ApplyResources(this.columnHdrVersion, "columnHdrVersion");
         // 
         // columnHdrDate
         // 
         resources.ApplyResources(this.columnHdrDate, "columnHdrDate");
         // 
         // LoadAssemblyUserControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.listViewProcessLibraries);
         this.Name = "LoadAssemblyUserControl";
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.ListView listViewProcessLibraries;
      private System.Windows.Forms.ColumnHeader columnHdrAssembly;
      private System.Windows.Forms.ColumnHeader columnHdrVersion;
      private System.Windows.Forms.ColumnHeader columnHdrDate;
   }
}
