using System;

namespace Cysaren.ServerSentinel.VDS.COM.Enumerations
{
  /// <summary>
  /// Each value must equal its counterpart in the native enum shown below, because health values
  /// arrive from the service as plain integers.
  /// </summary>
  public enum Health
  /*
typedef [v1_enum] enum _VDS_HEALTH
{
    VDS_H_UNKNOWN                   = 0,
    VDS_H_HEALTHY                   = 1,
    VDS_H_REBUILDING                = 2,
    VDS_H_STALE                     = 3,
    VDS_H_FAILING                   = 4,
    VDS_H_FAILING_REDUNDANCY        = 5,
    VDS_H_FAILED_REDUNDANCY         = 6,
    VDS_H_FAILED_REDUNDANCY_FAILING = 7,
    VDS_H_FAILED                    = 8,
    VDS_H_REPLACED                  = 9,
    VDS_H_PENDING_FAILURE           = 10,
    VDS_H_DEGRADED                  = 11,
    VDS_H_RAID_FAILURE              = 12
} VDS_HEALTH, *PVDS_HEALTH;
    */
  {
	  Unknown = 0,
	  Healthy = 1,
	  Rebuilding = 2,
	  Stale = 3,
	  Failing = 4,
	  FailingRedundancy = 5,
	  FailedRedundancy = 6,
	  FailedRedundancyFailing = 7,
	  Failed = 8,
	  Replaced = 9,
	  PendingFailure = 10,
	  Degraded = 11,
	  RaidFailure = 12
  }

  /// <summary>
  /// The gaps in the numbering follow the native enum. Members must keep these exact values and
  /// must not be renumbered to run in sequence.
  /// </summary>
  public enum ObjectType
  /*
typedef [v1_enum] enum _VDS_OBJECT_TYPE
{
    VDS_OT_UNKNOWN              = 0,
    VDS_OT_PROVIDER             = 1,
    VDS_OT_PACK                 = 10,
    VDS_OT_VOLUME               = 11,
    VDS_OT_VOLUME_PLEX          = 12,
    VDS_OT_DISK                 = 13,
    VDS_OT_SUB_SYSTEM           = 30,
    VDS_OT_CONTROLLER           = 31,
    VDS_OT_DRIVE                = 32,
    VDS_OT_LUN                  = 33,   // DEPRECATED, DON'T USE
    VDS_OT_LUN_PLEX             = 34,   // DEPRECATED, DON'T USE
    VDS_OT_PORT                 = 35,
    VDS_OT_PORTAL               = 36,   // DEPRECATED, DON'T USE
    VDS_OT_TARGET               = 37,   // DEPRECATED, DON'T USE
    VDS_OT_PORTAL_GROUP         = 38,   // DEPRECATED, DON'T USE
    VDS_OT_HBAPORT              = 90,
    VDS_OT_INIT_ADAPTER         = 91,
    VDS_OT_INIT_PORTAL          = 92,
    VDS_OT_ASYNC                = 100,
    VDS_OT_ENUM                 = 101
} VDS_OBJECT_TYPE, *PVDS_OBJECT_TYPE;
    */
  {
	  Unknown = 0,
	  Provider = 1,
	  Pack = 10,
	  Volume = 11,
	  VolumePlex = 12,
	  Disk = 13,
	  SubSystem = 30,
	  Controller = 31,
	  Drive = 32,
	  Lun = 33,
	  LunPlex = 34,
	  Port = 35,
	  Portal = 36,
	  Target = 37,
	  PortalGroup = 38,
	  HbaPort = 90,
	  InitAdapter = 91,
	  InitPortal = 92,
	  Async = 100,
	  Enum = 101
  }
}
