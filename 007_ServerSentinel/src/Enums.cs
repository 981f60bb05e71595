/*
 * Integer-backed enumerations that give names to the numeric codes passed to and returned from the
 * storage COM interfaces. Each member's value is the code itself, so casting a number to one of
 * these types and back keeps it unchanged. Most types only number their values, some add
 * descriptive aliases that share a numbered member's value, and several are marked [Flags] so that
 * members combine bitwise. The underlying type sets how many bytes a value takes when it is
 * marshalled: most are int, PermissionFlags and StringKind are uint, and DiskFlags and
 * ExtendedFlags are ulong.
 */
using System;

/// <summary>
/// Values jump from 11 to 50 and skip numbers such as 51 and 57–59. Casting an unlisted number
/// still succeeds; the result has no name, so ToString prints its digits.
/// </summary>
internal enum ProviderEvent : int
{
  None = 0,
  Event1 = 1,
  Event2 = 2,
  Event3 = 3,
  Event4 = 4,
  Event5 = 5,
  Event6 = 6,
  Event7 = 7,
  Event8 = 8,
  Event9 = 9,
  Event10 = 10,
  Event11 = 11,
  Event50 = 50,
  Event52 = 52,
  Event53 = 53,
  Event54 = 54,
  Event55 = 55,
  Event56 = 56,
  Event60 = 60,
  Event61 = 61,
  Event62 = 62,
  Event63 = 63,
  Event64 = 64,
  Event65 = 65,
  Event66 = 66,
  Event67 = 67,
  Event101 = 101,
  Event200 = 200,
  Event201 = 201,
  Event202 = 202,
  Event203 = 203,
  Event204 = 204,
}

/// <summary>
/// Not marked [Flags]: Clean5 is 5, which is not a single bit, so its members are separate codes,
/// not bits to combine.
/// </summary>
internal enum CleanFlags : int
{
  None = 0,
  Clean1 = 1,
  Clean2 = 2,
  Clean4 = 4,
  Clean5 = 5,
  Clean8 = 8,
  // Names of the controller status values (vds.h VDS_CONTROLLER_STATUS) that VDSImplementation reads.
  Unknown = None,
  /// <summary>
  /// Each alias shares the value of its numbered member, so Online == Clean1 is true. .NET does not
  /// define which of several equal-valued names ToString returns, so either name may appear in
  /// output.
  /// </summary>
  Online = Clean1,
  NotReady = Clean2,
  Offline = Clean4,
  Failed = Clean5,
}

/// <summary>
/// Code9 is declared before Code8, but declaration order does not affect values, so Code8 is still
/// 8. There is no zero member, so a default ProviderCode holds 0 with no name.
/// </summary>
internal enum ProviderCode : int
{
  Code1 = 1,
  Code2 = 2,
  Code3 = 3,
  Code4 = 4,
  Code5 = 5,
  Code6 = 6,
  Code7 = 7,
  Code9 = 9,
  Code8 = 8,
  Code10 = 10,
  Code11 = 11,
  Code12 = 12,
  Code13 = 13,
  Code14 = 14,
  Code15 = 15,
  Code16 = 16,
  Code17 = 17,
  Code18 = 18,
  Code19 = 19,
  Code20 = 20,
  Code21 = 21,
  Code22 = 22,
  Code23 = 23,
  Code24 = 24,
  Code25 = 25,
  Code26 = 26,
  Code27 = 27,
  Code28 = 28,
  Code29 = 29,
  Code30 = 30,
  Code31 = 31,
  Code32 = 32,
  Code33 = 33,
  Code34 = 34,
  Code35 = 35,
  Code36 = 36,
  Code37 = 37,
  Code38 = 38,
  Code39 = 39,
  Code40 = 40,
  Code41 = 41,
  Code42 = 42,
  Code43 = 43,
  Code44 = 44,
  Code45 = 45,
  Code46 = 46,
  Code47 = 47,
  Code48 = 48,
  Code49 = 49,
  Code50 = 50,
  Code51 = 51,
  Code52 = 52,
  Code53 = 53,
  Code54 = 54,
  Code55 = 55,
  Code56 = 56,
  Code57 = 57,
  Code58 = 58,
  Code59 = 59,
  Code62 = 62,
  Code63 = 63,
  Code64 = 64,
  Code65 = 65,
  Code66 = 66,
  Code67 = 67,
  Code68 = 68,
  Code69 = 69,
}

/// <summary>
/// Comparisons with &lt; and &gt; use the underlying ints, so every numbered mode sorts below
/// Maximum.
/// </summary>
internal enum ScanMode : int
{
  Unknown = 0,
  Mode1 = 1,
  Mode2 = 2,
  Mode3 = 3,
  Mode4 = 4,
  Mode5 = 5,
  Mode6 = 6,
  Mode7 = 7,
  Maximum = 32767,
}

/// <summary>
/// Each member is one bit from 1 to 32768, so any combination fits in the low 16 bits. For example,
/// Access1 | Access4 | Access16 is 21, and ToString lists the set names separated by commas.
/// </summary>
[Flags]
internal enum AccessFlags : int
{
  None = 0,
  Access1 = 1,
  Access2 = 2,
  Access4 = 4,
  Access8 = 8,
  Access16 = 16,
  Access32 = 32,
  Access64 = 64,
  Access128 = 128,
  Access256 = 256,
  Access512 = 512,
  Access1024 = 1024,
  Access2048 = 2048,
  Access4096 = 4096,
  Access8192 = 8192,
  Access16384 = 16384,
  Access32768 = 32768,
}

internal enum PowerState : int
{
  Unknown = 0,
  State1 = 1,
  State2 = 2,
  State3 = 3,
  State4 = 4,
  State5 = 5,
  State6 = 6,
  // The state names DiskObservable and StorageInventory read, in the order of the numbered members;
  // NoMedia is vds.h VDS_DS_NO_MEDIA (3).
  On = State1,
  Off = State2,
  Standby = State3,
  Sleep = State4,
  Hibernate = State5,
  Error = State6,
  /// <summary>
  /// NoMedia and Standby both equal 3, so a value of 3 tests equal to both names and one switch
  /// cannot use both as case labels.
  /// </summary>
  NoMedia = State3,
}

/// <summary>
/// Single bits from 1 to 16. A set bit is tested with a mask such as (value &amp; Cache4) != 0; all
/// five bits together make 31.
/// </summary>
[Flags]
internal enum CacheFlags : int
{
  None = 0,
  Cache1 = 1,
  Cache2 = 2,
  Cache4 = 4,
  Cache8 = 8,
  Cache16 = 16,
}

/// <summary>
/// Only bit 1 is named, so any value with another bit set prints as a plain number.
/// </summary>
[Flags]
internal enum SyncFlags : int
{
  None = 0,
  Sync1 = 1,
}

/// <summary>
/// Going by its aliases, these are subsystem status codes; State8 is the only numbered value that
/// has no alias.
/// </summary>
internal enum RebuildState : int
{
  Unknown = 0,
  State1 = 1,
  State2 = 2,
  State4 = 4,
  State5 = 5,
  State8 = 8,
  // Names of the subsystem status values (vds.h VDS_SUB_SYSTEM_STATUS).
  Online = State1,
  NotReady = State2,
  Offline = State4,
  Failed = State5,
}

/// <summary>
/// IDiskPartition.CreateItem takes a member of this type as its first argument; the values run
/// without gaps from 0 to 7.
/// </summary>
internal enum ItemKind : int
{
  Unknown = 0,
  Kind1 = 1,
  Kind2 = 2,
  Kind3 = 3,
  Kind4 = 4,
  Kind5 = 5,
  Kind6 = 6,
  Kind7 = 7,
}

internal enum ConnectionState : int
{
  Unknown = 0,
  State1 = 1,
  State2 = 2,
  State3 = 3,
  State4 = 4,
  State5 = 5,
}

/// <summary>
/// Nine single bits from 1 to 256; all of them together make 511, which does not fit in one byte.
/// </summary>
[Flags]
internal enum ExtendFlags : int
{
  None = 0,
  Extend1 = 1,
  Extend2 = 2,
  Extend4 = 4,
  Extend8 = 8,
  Extend16 = 16,
  Extend32 = 32,
  Extend64 = 64,
  Extend128 = 128,
  Extend256 = 256,
}

[Flags]
internal enum DumpFlags : int
{
  None = 0,
  Dump1 = 1,
}

/// <summary>
/// Uses the same 1, 2, 4, 5 pattern as CleanFlags, RebuildState and FormatKind, but these are
/// separate types, so comparing across them needs an explicit cast.
/// </summary>
internal enum LayoutKind : int
{
  Unknown = 0,
  Layout1 = 1,
  Layout2 = 2,
  Layout4 = 4,
  Layout5 = 5,
  // Names of the status values (vds.h VDS_DRIVE_STATUS).
  Online = Layout1,
  NotReady = Layout2,
  Offline = Layout4,
  Failed = Layout5,
}

/// <summary>
/// Gaps at 13, 20 and 27, and at everything from 1 to 9: those numbers cast to unnamed values.
/// </summary>
internal enum ErrorCode : int
{
  None = 0,
  Error10 = 10,
  Error11 = 11,
  Error12 = 12,
  Error14 = 14,
  Error15 = 15,
  Error16 = 16,
  Error17 = 17,
  Error18 = 18,
  Error19 = 19,
  Error21 = 21,
  Error22 = 22,
  Error23 = 23,
  Error24 = 24,
  Error25 = 25,
  Error26 = 26,
  Error28 = 28,
  Error29 = 29,
}

internal enum PathKind : int
{
  Unknown = 0,
  Path1 = 1,
  Path2 = 2,
  Path3 = 3,
  Path4 = 4,
}

internal enum FormatKind : int
{
  Unknown = 0,
  Format1 = 1,
  Format2 = 2,
  Format4 = 4,
  Format5 = 5,
  // Names of the status values (vds.h VDS_LUN_STATUS).
  Online = Format1,
  NotReady = Format2,
  Offline = Format4,
  Failed = Format5,
}

/// <summary>
/// ILunManager.CreateLun and QueryMaxLunSize take a member of this type; it is separate from the
/// COM ObjectType enum used by IDiskDescriptor.GetObject.
/// </summary>
internal enum ObjectKind : int
{
  Unknown = 0,
  Kind1 = 1,
  Kind2 = 2,
  Kind3 = 3,
  Kind10 = 10,
  Kind11 = 11,
  Kind12 = 12,
  Kind13 = 13,
  Kind14 = 14,
  Kind15 = 15,
  Kind16 = 16,
  Kind17 = 17,
  Kind18 = 18,
  Kind19 = 19,
  Kind20 = 20,
  Kind21 = 21,
  Kind22 = 22,
  Kind23 = 23,
  Kind24 = 24,
  Kind25 = 25,
  Kind26 = 26,
  Kind27 = 27,
  Kind28 = 28,
  Kind29 = 29,
  Kind30 = 30,
}

internal enum SourceKind : int
{
  Unknown = 0,
  Source1 = 1,
  Source2 = 2,
  Source3 = 3,
  Source4 = 4,
  Source5 = 5,
  Source6 = 6,
  Source7 = 7,
  Source8 = 8,
  Source9 = 9,
  Source10 = 10,
  Source11 = 11,
  Source12 = 12,
  Source13 = 13,
  Source14 = 14,
  Source15 = 15,
  Source16 = 16,
  Source17 = 17,
  Source18 = 18,
  Source19 = 19,
  Source20 = 20,
  Source21 = 21,
  Source22 = 22,
  Source23 = 23,
  Source24 = 24,
  Source25 = 25,
}

/// <summary>
/// There is no zero member, so default(ResultCode) is an unnamed 0. The codes fall in blocks
/// starting at 1, 101, 121, 201 and 301.
/// </summary>
internal enum ResultCode : int
{
  Result1 = 1,
  Result2 = 2,
  Result3 = 3,
  Result4 = 4,
  Result5 = 5,
  Result6 = 6,
  Result7 = 7,
  Result8 = 8,
  Result9 = 9,
  Result10 = 10,
  Result11 = 11,
  Result12 = 12,
  Result13 = 13,
  Result101 = 101,
  Result102 = 102,
  Result103 = 103,
  Result104 = 104,
  Result105 = 105,
  Result106 = 106,
  Result107 = 107,
  Result108 = 108,
  Result109 = 109,
  Result110 = 110,
  Result121 = 121,
  Result122 = 122,
  Result123 = 123,
  Result124 = 124,
  Result125 = 125,
  Result126 = 126,
  Result127 = 127,
  Result128 = 128,
  Result129 = 129,
  Result130 = 130,
  Result131 = 131,
  Result201 = 201,
  Result202 = 202,
  Result203 = 203,
  Result204 = 204,
  Result205 = 205,
  Result301 = 301,
}

/// <summary>
/// The 60s are declared before the 30s; order has no effect, and each member keeps its written
/// value.
/// </summary>
internal enum WriteMode : int
{
  Unknown = 0,
  Mode10 = 10,
  Mode11 = 11,
  Mode13 = 13,
  Mode60 = 60,
  Mode61 = 61,
  Mode62 = 62,
  Mode63 = 63,
  Mode30 = 30,
  Mode31 = 31,
  Mode32 = 32,
  Mode33 = 33,
  Mode35 = 35,
  Mode36 = 36,
  Mode37 = 37,
  Mode38 = 38,
  Mode200 = 200,
}

[Flags]
internal enum MountFlags : int
{
  None = 0,
  Mount1 = 1,
  Mount2 = 2,
  Mount4 = 4,
  Mount8 = 8,
  Mount16 = 16,
  // The flags StorageInventory and DiskQuery filter on: Foreign is vds.h VDS_PKF_FOREIGN (1).
  Foreign = Mount1,
  /// <summary>
  /// Hidden is bit 2, so a pack that is both foreign and hidden holds 3, and testing a single flag
  /// needs a mask rather than equality.
  /// </summary>
  Hidden = Mount2,
}

internal enum ReadMode : int
{
  Unknown = 0,
  Mode1 = 1,
  Mode4 = 4,
  // vds.h VDS_PACK_STATUS: VDS_PS_OFFLINE (4).
  Offline = Mode4,
}

[Flags]
internal enum ShareFlags : int
{
  None = 0,
  Share1 = 1,
}

/// <summary>
/// IVolumeManager.Lock takes a member of this type as its second argument.
/// </summary>
internal enum LockKind : int
{
  None = 0,
  Lock1 = 1,
  Lock2 = 2,
}

/// <summary>
/// The type is uint because Permission2147483648 is 2^31, one above int.MaxValue. Bits 7 through 28
/// have no name.
/// </summary>
[Flags]
internal enum PermissionFlags : uint
{
  None = 0u,
  Permission1 = 1u,
  Permission2 = 2u,
  Permission4 = 4u,
  Permission8 = 8u,
  Permission16 = 16u,
  Permission32 = 32u,
  Permission64 = 64u,
  Permission536870912 = 536870912u,
  Permission1073741824 = 1073741824u,
  Permission2147483648 = 2147483648u,
  // The provider flag Settings.IsEnabled tests (vds.h VDS_PF_DYNAMIC, 1).
  Enabled = Permission1,
}

internal enum ChangeKind : int
{
  Unknown = 0,
  Change1 = 1,
  Change2 = 2,
  Change3 = 3,
  Change4 = 4,
}

internal enum DeviceCode : int
{
  Unknown = 0,
  Device10 = 10,
  Device11 = 11,
  Device12 = 12,
  Device13 = 13,
  Device14 = 14,
  Device15 = 15,
  Device16 = 16,
  Device17 = 17,
  Device18 = 18,
  Device19 = 19,
  Device20 = 20,
  Device21 = 21,
  Device22 = 22,
  Device23 = 23,
  Device24 = 24,
  Device25 = 25,
  Device26 = 26,
  Device27 = 27,
}

/// <summary>
/// The type is ulong, and IDiskDescriptor.SetFlags and ClearFlags take it. Flag8192 is bit 13, and
/// bits 9 to 12 have no name.
/// </summary>
[Flags]
internal enum DiskFlags : ulong
{
  None = 0ul,
  Flag1 = 1ul,
  Flag2 = 2ul,
  Flag4 = 4ul,
  Flag8 = 8ul,
  Flag16 = 16ul,
  Flag32 = 32ul,
  Flag64 = 64ul,
  Flag128 = 128ul,
  Flag256 = 256ul,
  Flag8192 = 8192ul,
}

internal enum Priority : int
{
  Unknown = 0,
  Priority1 = 1,
  Priority2 = 2,
}

/// <summary>
/// Target127 stands apart from the run from 1 to 15; numbers from 16 to 126 cast to unnamed values.
/// </summary>
internal enum TargetKind : int
{
  Unknown = 0,
  Target1 = 1,
  Target2 = 2,
  Target3 = 3,
  Target4 = 4,
  Target5 = 5,
  Target6 = 6,
  Target7 = 7,
  Target8 = 8,
  Target9 = 9,
  Target10 = 10,
  Target11 = 11,
  Target12 = 12,
  Target13 = 13,
  Target14 = 14,
  Target15 = 15,
  Target127 = 127,
}

internal enum ScopeKind : int
{
  Unknown = 0,
  Scope1 = 1,
  Scope2 = 2,
  Scope4 = 4,
}

internal enum RetryMode : int
{
  None = 0,
  Retry1 = 1,
  Retry2 = 2,
}

/// <summary>
/// Holds 25 single bits from 2^0 to 2^24; Feature4096 is declared before Feature2048 with no effect
/// on either value. All bits together make 33554431.
/// </summary>
[Flags]
internal enum FeatureFlags : int
{
  None = 0,
  Feature1 = 1,
  Feature2 = 2,
  Feature4 = 4,
  Feature8 = 8,
  Feature16 = 16,
  Feature32 = 32,
  Feature64 = 64,
  Feature128 = 128,
  Feature256 = 256,
  Feature512 = 512,
  Feature1024 = 1024,
  Feature4096 = 4096,
  Feature2048 = 2048,
  Feature8192 = 8192,
  Feature16384 = 16384,
  Feature32768 = 32768,
  Feature65536 = 65536,
  Feature131072 = 131072,
  Feature262144 = 262144,
  Feature524288 = 524288,
  Feature1048576 = 1048576,
  Feature2097152 = 2097152,
  Feature4194304 = 4194304,
  Feature8388608 = 8388608,
  Feature16777216 = 16777216,
}

/// <summary>
/// ILunManager.SetStatus takes a member of this type.
/// </summary>
internal enum StatusCode : int
{
  Unknown = 0,
  Status1 = 1,
  Status2 = 2,
  Status4 = 4,
  Status5 = 5,
  Status9 = 9,
}

internal enum SpeedClass : int
{
  Unknown = 0,
  Speed1 = 1,
  Speed2 = 2,
  Speed3 = 3,
  Speed4 = 4,
  Speed8 = 8,
}

/// <summary>
/// IDiskPartition.SetFlags and ClearFlags take this type, and only its lowest bit is named.
/// </summary>
[Flags]
internal enum OptionFlags : int
{
  None = 0,
  Option1 = 1,
}

/// <summary>
/// Holds 23 single bits from 1 to 4194304. IPortalCollection.SetFlags takes it together with a
/// separate uint mask.
/// </summary>
[Flags]
internal enum ServiceFlags : int
{
  None = 0,
  Service1 = 1,
  Service2 = 2,
  Service4 = 4,
  Service8 = 8,
  Service16 = 16,
  Service32 = 32,
  Service64 = 64,
  Service128 = 128,
  Service256 = 256,
  Service512 = 512,
  Service1024 = 1024,
  Service2048 = 2048,
  Service4096 = 4096,
  Service8192 = 8192,
  Service16384 = 16384,
  Service32768 = 32768,
  Service65536 = 65536,
  Service131072 = 131072,
  Service262144 = 262144,
  Service524288 = 524288,
  Service1048576 = 1048576,
  Service2097152 = 2097152,
  Service4194304 = 4194304,
}

internal enum TraceLevel : int
{
  None = 0,
  Level1 = 1,
  Level3 = 3,
  Level5 = 5,
}

internal enum FaultCode : int
{
  None = 0,
  Fault10 = 10,
  Fault11 = 11,
  Fault12 = 12,
  Fault14 = 14,
}

/// <summary>
/// There is no member for 2, so a volume status of 2 casts to an unnamed QueueMode.
/// </summary>
internal enum QueueMode : int
{
  Unknown = 0,
  Mode1 = 1,
  Mode3 = 3,
  Mode4 = 4,
  Mode5 = 5,
  // Names of the volume status values (vds.h VDS_VOLUME_STATUS).
  Online = Mode1,
  NoMedia = Mode3,
  Offline = Mode4,
  Failed = Mode5,
}

/// <summary>
/// IVolumeManager.Execute takes a member of this type as its first argument.
/// </summary>
internal enum ErrorSource : int
{
  Unknown = 0,
  Source10 = 10,
  Source11 = 11,
  Source12 = 12,
  Source13 = 13,
  Source14 = 14,
  Source15 = 15,
  Source16 = 16,
  Source17 = 17,
  Source18 = 18,
  // The conditions Settings and StorageInventory use; None is "not computed yet".
  None = Unknown,
  /// <summary>
  /// Aliases cover 10 to 15 only; Source16, Source17 and Source18 have no condition name.
  /// </summary>
  DiskOffline = Source10,
  DiskMissing = Source11,
  DiskUnsupported = Source12,
  DiskDegraded = Source13,
  Hidden = Source14,
  Missing = Source15,
}

/// <summary>
/// The type is ulong, yet only bits 0 to 15 are named, so any higher bit leaves a value that prints
/// as a number.
/// </summary>
[Flags]
internal enum ExtendedFlags : ulong
{
  None = 0ul,
  Extended1 = 1ul,
  Extended2 = 2ul,
  Extended4 = 4ul,
  Extended8 = 8ul,
  Extended16 = 16ul,
  Extended32 = 32ul,
  Extended64 = 64ul,
  Extended128 = 128ul,
  Extended256 = 256ul,
  Extended512 = 512ul,
  Extended1024 = 1024ul,
  Extended2048 = 2048ul,
  Extended4096 = 4096ul,
  Extended8192 = 8192ul,
  Extended16384 = 16384ul,
  Extended32768 = 32768ul,
}

/// <summary>
/// There is no zero member, so default(DiagnosticFlags) prints as "0".
/// IDiskDescriptor.QueryProviders takes this type, and Diagnostic4 has no alias.
/// </summary>
[Flags]
internal enum DiagnosticFlags : int
{
  Diagnostic1 = 1,
  Diagnostic2 = 2,
  Diagnostic4 = 4,
  // vds.h VDS_QUERY_PROVIDER_FLAG: VDS_QUERY_SOFTWARE_PROVIDERS (1), VDS_QUERY_HARDWARE_PROVIDERS (2).
  Software = Diagnostic1,
  Hardware = Diagnostic2,
}

/// <summary>
/// The service flags of the service properties (StringWithValue.kind); no flag is read by name.
/// </summary>
[Flags]
internal enum StringKind : uint
{
  /// <summary>
  /// A kind of 0 equals None; every nonzero kind has no name and prints as its number.
  /// </summary>
  None = 0u,
}
