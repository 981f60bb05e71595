/*
 * Declares a pair of operations for loading and saving settings.
 */
namespace Cysaren.ServerSentinel.GUI.Configuration {
    public interface IConfigureSettings {
        void LoadSettings();
        void SaveSettings();

    }
}
