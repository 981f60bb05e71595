/*
 * Contract for containers that refresh their view models through UpdateViewModels.
 */
namespace Cysaren.UI.Windows
{
    public interface IViewModelContainer
    {
        void UpdateViewModels();
    }
}
