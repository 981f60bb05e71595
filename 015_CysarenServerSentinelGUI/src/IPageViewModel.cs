/*
 * Page view model contract with a settable active flag and a read-only name.
 */
namespace Cysaren.ServerSentinel.GUI {
    public interface IPageViewModel {
        bool IsActive { get; set; }
        string Name { get; }

    }
}
