namespace Cysaren.ServerSentinel.GUI
{
    partial class CloseOperationReminder
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(CloseOperationReminder));
            this.SuspendLayout();
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CloseOperationReminder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
