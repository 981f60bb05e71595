/*
 * Asks what closing the main window should do, and skips asking once an answer is remembered.
 * ShowDialog reads the stored CloseOperation from the GUI settings, and OnClosed writes it when
 * the "don't ask again" box is ticked, so after one remembered answer later calls return at once.
 * OK stands for hiding the main window and Cancel for closing the program.
 */
using System.Windows.Forms;

using Jam.Forms;

using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.GUI.Configuration;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// Напоминатель для операций закрытия окна на крестик
    /// </summary>
    public partial class CloseOperationReminder : RemindMeLater
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public CloseOperationReminder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Показывает окно напоминателя, согласно его настройкам
        /// </summary>
        /// <param name="owner">владелец диалога</param>
        /// <returns>результат работы</returns>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            // A remembered choice returns its matching result without showing the form; any other
            // setting value falls through and shows the dialog.
            switch (Cysaren.ServerSentinel.Configuration.Settings.Gui.General.CloseOperation)
            {
                case CloseOperation.CloseProgram:
                    return System.Windows.Forms.DialogResult.Cancel;

                case CloseOperation.HideMainWindow:
                    return System.Windows.Forms.DialogResult.OK;
            }

            // A null owner falls back to the overload that takes no owner.
            if (owner == null)
            {
                return base.ShowDialog();
            }

            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Закрытие формы
        /// </summary>
        /// <param name="e">параметры события</param>
        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            if (DontAskAgainCheckBox.Checked)
            {

                // Any other DialogResult leaves the stored setting unchanged even with the box
                // ticked.
                if (DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    Cysaren.ServerSentinel.Configuration.Settings.Gui.General.CloseOperation = CloseOperation.HideMainWindow;
                }
                else if (DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    Cysaren.ServerSentinel.Configuration.Settings.Gui.General.CloseOperation = CloseOperation.CloseProgram;
                }
            }
        }
    }
}
