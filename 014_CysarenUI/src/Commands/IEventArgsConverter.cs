namespace Cysaren.UI.Commands
{
    /// <summary>
    /// Interface for event arguments converters.
    /// </summary>
    public interface IEventArgsConverter
    {
        /// <summary>
        /// Converts event arguments to a value.
        /// </summary>
        /// <param name="value">Event arguments.</param>
        /// <param name="parameter">Converter parameter.</param>
        /// <returns>The converted value.</returns>
        object Convert(object value, object parameter);
    }
}
