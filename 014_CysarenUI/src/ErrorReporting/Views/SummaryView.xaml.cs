namespace Cysaren.UI.ErrorReporting.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Вид для окна просмотра уведомлений об ошибках.
    /// </summary>
    public partial class SummaryView
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SummaryView"/>.
        /// </summary>
        public SummaryView() => InitializeComponent();
    }
}
