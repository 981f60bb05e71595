/*
 * Result codes where zero means success and each other case has a distinct negative value;
 * Cancelled uses -100, set apart from the rest.
 */
namespace Cysaren.ServerSentinel {
    public enum ErrorCode {
        Success = 0,
        UnableToLoadUserSettings = -1,
        InstanceAlreadyOpen = -2,
        AddLibraryUnableToAdd = -3,
        AddLibraryAppIsRunning = -4,
        AddLibraryPluginVersion = -5,
        NoInitialDatabaseConnection = -6,
        AddLibraryPluginAccessRestriction = -7,
        NoAdoNetDriverFound = -8,
        Restart = -9,
        Cancelled = -100,

    }
}
