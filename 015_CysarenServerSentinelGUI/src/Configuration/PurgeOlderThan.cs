/*
 * Purge age choices whose values are day counts, with zero meaning disabled.
 */
namespace Cysaren.ServerSentinel.GUI.Configuration {
    public enum PurgeOlderThan {
        Disabled = 0,
        One = 1,
        Seven = 7,
        Fourteen = 14,
        Thirty = 30,
        Sixty = 60,
        OneYear = 365,

    }
}
