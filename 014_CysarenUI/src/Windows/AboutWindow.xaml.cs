namespace Cysaren.UI.Windows
{
    using System.Windows;

    /// <summary>
    /// Окно, отображающее информацию о программе.
    /// </summary>
    public partial class AboutWindow
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AboutWindow"/>.
        /// </summary>
        public AboutWindow() => InitializeComponent();
    }
}
