namespace Cysaren.DataModel
{
    /// <summary>
    /// Features that can be switched on and off (FeatureToggle); a class marked with
    /// SentinelObject(HideFeatureToggle = ...) is hidden while its feature is off.
    /// </summary>
    public enum SentinelFeature
    {
        None,
        Sensors,
        Wcf,
        NewCredit,
        MonitoringServerUpTime,
        UseLegacyRemoteTestActionMethod
    }
}
