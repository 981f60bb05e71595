using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Cysaren.ServerSentinel.Sensors
{
  /// <summary>
  /// A structure to hold information about SMART attribute.
  /// </summary>
  /// <remarks>
  /// SMART attribute has the same C built-in bit aligning and size with this structure
  /// while it can be correctly read.
  /// </remarks>
  public struct SmartAttribute
  {
    /// <summary>
    /// This is a byte enum, so it takes exactly one byte at offset 0; widening its base type would
    /// shift every later field and break reading the native table.
    /// </summary>
    public SmartAttributeType AttributeType;                // [000] attribute type: 0 means invalid: 0x01..0xFF are valid
    /// <summary>
    /// ByValArray with SizeConst keeps the array inline in the struct, so marshalling copies
    /// exactly 2 bytes at offset 1 and not a pointer.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public Byte[/*2*/] Flags;                               // [001] status flags
    /// <summary>
    /// Value and Worst are single bytes at offsets 3 and 4, so both range from 0 to 255.
    /// </summary>
    public Byte Value;                                      // [003] current normalized value: the value `nomal' is manufacturer-dependent
    public Byte Worst;                                      // [004] how bad can it get?
    /// <summary>
    /// The 7 inline bytes fill offsets 5 to 11, so one record is 1 + 2 + 1 + 1 + 7 = 12 bytes, and
    /// a table of 30 records takes 360 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public Byte[/*7*/] RawData;                             // [005] un-normalized value from disk:
                                                            // [011] reserved(4) attribute specific
    // [012] checksum about these 30 bytes
    /*
     * Flags (2 bytes)
     *  0x0001 Pre-failure/Advisory bit (critical|advisory)
     *  0x0002 On-line data collection option
     *  0x0004 Performance attribute
     *  0x0008 Error rate attribute
     *  0x0010 Event count attribute
     *  0x0020 Self-preserving attribute
    */
  }

  /// <summary>
  /// A structure to hold information about SMART attribute threshold.
  /// </summary>
  /// <remarks>
  /// SMART attribute has the same C built-in bit aligning and size with this structure
  /// while it can be correctly read.
  /// </remarks>
  public struct SmartThreshold
  {
    /// <summary>
    /// Same one-byte type at offset 0 as in SmartAttribute, so a threshold and an attribute with
    /// the same type can be matched by this field.
    /// </summary>
    public SmartAttributeType AttributeType;                // [000] attribute type: 0 means invalid: 0x01..0xFF are valid
    /// <summary>
    /// A zero here marks the entry invalid, so a reader should skip it and not compare Value or
    /// Worst against it.
    /// </summary>
    public Byte Value;                                      // [001] attribute value: if 0, it's invalid
    /// <summary>
    /// 1 + 1 + 10 gives 12 bytes, the same size as SmartAttribute, so both tables step through
    /// memory with the same record size.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
    public Byte[/*10*/] RawData;                            // [002] reserved(10) vendor specific
    // [012] checksum about these 30 bytes
  }

  /// <summary>
  /// S.M.A.R.T. type of attribute
  /// </summary>
  /// <seealso ref="http://www.t13.org/member/technical/downloads/ATA-7/D1532v4.pdf" /> <!-- page 182+ -->
  /// <seealso ref="http://sourceforge.net/p/smartmontools/code/HEAD/tree/trunk/smartmontools/os_win32.cpp"/>
  public enum SmartAttributeType : byte
  {
    /// <summary>
    /// The values are the raw attribute ids read from the disk. Changing one would make readings of
    /// that attribute map to the wrong name.
    /// </summary>
    Invalid = (Byte)0x00,
    ReadErrorRate = 0x01,
    ThroughputPerformance = 0x02,
    SpinUpTime = 0x03,
    StartStopCount = 0x04,
    ReallocatedSectorCount = 0x05,
    ReadChannelMargin = 0x06,
    SeekErrorRate = 0x07,
    SeekTimePerformance = 0x08,
    PowerOnHoursCount = 0x09,
    SpinupRetryCount = 0x0A,
    CalibrationRetryCount = 0x0B,
    PowerCycleCount = 0x0C,
    SoftReadErrorRate = 0x0D,
    GSenseErrorRate = 0xBF,
    PowerOffRetractCount = 0xC0,
    LoadUnloadCycleCount = 0xC1,
    Temperature = 0xC2,
    HardwareECCRecovered = 0xC3,
    ReallocationEventCount = 0xC4,
    CurrentPendingSectorCount = 0xC5,
    UncorrectableSectorCount = 0xC6,
    UltraDMACRCErrorRate = 0xC7,
    WriteErrorRate = 0xC8,
    /// <summary>
    /// The names ending in 2 have their own ids; they are not aliases of the members without the
    /// suffix.
    /// </summary>
    SoftReadErrorRate2 = 0xC9,
    DataAddressMarkErrors = 0xCA,
    RunOutCancel = 0xCB,
    SoftECCCorrection = 0xCC,
    ThermalAsperityRate = 0xCD,
    FlyingHeight = 0xCE,
    SpinHighCurrent = 0xCF,
    SpinBuzz = 0xD0,
    OfflineSeekPerformance = 0xD1,
    DiskShift = 0xDC,
    GSenseErrorRate2 = 0xDD,
    LoadedHours = 0xDE,
    LoadUnloadRetryCount = 0xDF,
    LoadFriction = 0xE0,
    LoadUnloadCycleCount2 = 0xE1,
    LoadinTime = 0xE2,
    TorqueAmplificationCount = 0xE3,
    PowerOffRetractCount2 = 0xE4,
    GMRHeadAmplitude = 0xE6,
    Temperature2 = 0xE7,
    HeadFlyingHours = 0xF0,
    ReadErrorRetryRate = 0xFA,
    AttributeToIgnoreS254 = 0xFE,
    AttributeToIgnoreS255 = 0xFF,
  }
}
