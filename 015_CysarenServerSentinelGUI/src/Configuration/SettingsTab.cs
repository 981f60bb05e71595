/*
 * Identifies the four settings tabs by index, starting at zero.
 */
namespace Cysaren.ServerSentinel.GUI.Configuration {
    public enum SettingsTab {
        GeneralTab = 0,
        DatabaseTab = 1,
        TemplateTab = 2,
        ServiceTab = 3,

    }
}
