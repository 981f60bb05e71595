/*
 * Selectable balloon tip durations, each value being a number of seconds, from ten up to two
 * minutes.
 */
namespace Cysaren.ServerSentinel.GUI.Configuration {
    public enum BalloonTipDuration {
        Ten = 10,
        Fifteen = 15,
        Twenty = 20,
        TwentyFive = 25,
        Thirty = 30,
        FortyFive = 45,
        OneMinute = 60,
        OneAndAHalfMinute = 90,
        TwoMinute = 120

    }
}
