namespace Cysaren.UI.ErrorReporting.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Вид для окна просмотра скриншота.
    /// </summary>
    public partial class ScreenshotPreviewView
    {
        // Увеличить и уменьшить
        private const string MaximizePath = "MaximizePath";
        private const string RestorePath = "RestorePath";
        private bool _isMaximize;
        private double _height;
        private double _width;

        public ScreenshotPreviewView() => InitializeComponent();

        /// <summary>
        /// Переключает размер окна между увеличенным и исходным.
        /// </summary>
        /// <param name="sender">Элемент-источник.</param>
        /// <param name="e">Аргументы.</param>
        private void MaxRestoreButton_Click(object sender, RoutedEventArgs e)
        {
            // _isMaximize starts false, so the first click or double-click always enlarges.
            if (!_isMaximize)
            {
                this.Maximize();
            }
            else
            {
                this.Restore();
            }

            // Flipped after the resize; the double-click routes through here too, so both inputs
            // share one state.
            _isMaximize = !_isMaximize;
        }

        /// <summary>
        /// Восстанавливает размер окна.
        /// </summary>
        private void Restore()
        {
            this.Height = _height;
            this.Width = _width;

            this.MaxRestoreButton.Content = TryFindResource(MaximizePath); 
        }

        /// <summary>
        /// Увеличивает окно до трёх четвертей экрана.
        /// </summary>
        private void Maximize()
        {
            // Rendered size is saved rather than Height and Width, so restoring sets an explicit
            // size even if the control was auto-sized.
            _height = this.ActualHeight;
            _width = this.ActualWidth;

            // Three quarters of the maximized primary-screen size, e.g. 1040 high gives 780.
            this.Height = SystemParameters.MaximizedPrimaryScreenHeight * 0.75;
            this.Width = SystemParameters.MaximizedPrimaryScreenWidth * 0.75;

            this.MaxRestoreButton.Content = TryFindResource(RestorePath); 
        }

        /// <summary>
        /// Переключает размер окна между увеличенным и исходным.
        /// </summary>
        /// <param name="sender">Элемент-источник.</param>
        /// <param name="e">Аргументы.</param>
        private void OnDoubleClick(object sender, MouseButtonEventArgs e) => this.MaxRestoreButton_Click(sender, e);
    }
}
