using System.Windows.Input;
using System.Threading.Tasks;


namespace Cysaren.UI.Commands
{
    /// <summary>
    /// Interface for asynchronous command execution
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        /// <summary>
        /// Execute the command asynchronously.
        /// </summary>
        /// <param name="pParameter">Command parameter.</param>
        /// <returns>The asynchronous operation.</returns>
        Task ExecuteAsync(object pParameter);
    }
}
