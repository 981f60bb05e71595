/*
 * Exposes one WMI Win32_DiskDrive instance as typed, read-only properties and two method calls.
 * Getters pass a CIM_Constants name to the base class's GetValue and unbox or cast its result,
 * wrapping the array-valued ones in ReadOnlyCollection. SetPowerState and Reset send their inputs,
 * if any, through the session held by WmiWrapperBase and unbox the ReturnValue entry as UInt32.
 * Both the wrapped object and the session come only from the constructor.
 */
using System;
using System.Management;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
  /// <summary>
  /// ROOT\\CIMV2 in source is ROOT\CIMV2 at run time, as in the other wrapper classes here.
  /// </summary>
  [NamespaceAttribute("ROOT\\CIMV2")]
  public class Win32_DiskDrive : WmiWrapperBase
  {
    /// <summary>
    /// Forwards both arguments to WmiWrapperBase; every getter and method depends on them.
    /// </summary>
    public Win32_DiskDrive (ManagementBaseObject pManagementObject, WmiSession pSession) : base (pManagementObject, pSession) { }
    public UInt16 Availability { get { return (UInt16) GetValue (CIM_Constants.Availability()); } }
    public UInt32 BytesPerSector { get { return (UInt32) GetValue (CIM_Constants.BytesPerSector()); } }
    /// <summary>
    /// Each read wraps the UInt16 array that GetValue returns without copying it; a null array
    /// throws ArgumentNullException from the ReadOnlyCollection constructor.
    /// </summary>
    public IEnumerable<UInt16> Capabilities { get { return new ReadOnlyCollection<UInt16>((UInt16[])GetValue (CIM_Constants.Capabilities())); } }
    public IEnumerable<String> CapabilityDescriptions { get { return new ReadOnlyCollection<String>((String[])GetValue (CIM_Constants.CapabilityDescriptions())); } }
    public String Caption { get { return (String) GetValue (CIM_Constants.Caption()); } }
    public String CompressionMethod { get { return (String) GetValue (CIM_Constants.CompressionMethod()); } }
    public UInt32 ConfigManagerErrorCode { get { return (UInt32) GetValue (CIM_Constants.ConfigManagerErrorCode()); } }
    public Boolean ConfigManagerUserConfig { get { return (Boolean) GetValue (CIM_Constants.ConfigManagerUserConfig()); } }
    public String CreationClassName { get { return (String) GetValue (CIM_Constants.CreationClassName()); } }
    /// <summary>
    /// The UInt64 unboxing fails with InvalidCastException if the value is boxed as any other
    /// integer type, and with NullReferenceException if GetValue returns null; every value-type
    /// getter here behaves the same.
    /// </summary>
    public UInt64 DefaultBlockSize { get { return (UInt64) GetValue (CIM_Constants.DefaultBlockSize()); } }
    public String Description { get { return (String) GetValue (CIM_Constants.Description()); } }
    /// <summary>
    /// DeviceID is the only member marked with KeyAttribute here, unlike Win32_ComputerSystem,
    /// where Name carries that mark.
    /// </summary>
    [KeyAttribute] public String DeviceID { get { return (String) GetValue (CIM_Constants.DeviceID()); } }
    public Boolean ErrorCleared { get { return (Boolean) GetValue (CIM_Constants.ErrorCleared()); } }
    public String ErrorDescription { get { return (String) GetValue (CIM_Constants.ErrorDescription()); } }
    public String ErrorMethodology { get { return (String) GetValue (CIM_Constants.ErrorMethodology()); } }
    public String FirmwareRevision { get { return (String) GetValue (CIM_Constants.FirmwareRevision()); } }
    public UInt32 Index { get { return (UInt32) GetValue (CIM_Constants.Index()); } }
    public DateTime InstallDate { get { return (DateTime) GetValue (CIM_Constants.InstallDate()); } }
    public String InterfaceType { get { return (String) GetValue (CIM_Constants.InterfaceType()); } }
    public UInt32 LastErrorCode { get { return (UInt32) GetValue (CIM_Constants.LastErrorCode()); } }
    public String Manufacturer { get { return (String) GetValue (CIM_Constants.Manufacturer()); } }
    public UInt64 MaxBlockSize { get { return (UInt64) GetValue (CIM_Constants.MaxBlockSize()); } }
    public UInt64 MaxMediaSize { get { return (UInt64) GetValue (CIM_Constants.MaxMediaSize()); } }
    public Boolean MediaLoaded { get { return (Boolean) GetValue (CIM_Constants.MediaLoaded()); } }
    public String MediaType { get { return (String) GetValue (CIM_Constants.MediaType()); } }
    public UInt64 MinBlockSize { get { return (UInt64) GetValue (CIM_Constants.MinBlockSize()); } }
    public String Model { get { return (String) GetValue (CIM_Constants.Model()); } }
    /// <summary>
    /// Name is a plain property here, not the key.
    /// </summary>
    public String Name { get { return (String) GetValue (CIM_Constants.Name()); } }
    public Boolean NeedsCleaning { get { return (Boolean) GetValue (CIM_Constants.NeedsCleaning()); } }
    public UInt32 NumberOfMediaSupported { get { return (UInt32) GetValue (CIM_Constants.NumberOfMediaSupported()); } }
    public UInt32 Partitions { get { return (UInt32) GetValue (CIM_Constants.Partitions()); } }
    public String PNPDeviceID { get { return (String) GetValue (CIM_Constants.PNPDeviceID()); } }
    public IEnumerable<PowerManagementCapability> PowerManagementCapabilities { get { return new ReadOnlyCollection<PowerManagementCapability>((PowerManagementCapability[])GetValue (CIM_Constants.PowerManagementCapabilities())); } }
    public Boolean PowerManagementSupported { get { return (Boolean) GetValue (CIM_Constants.PowerManagementSupported()); } }
    public UInt32 SCSIBus { get { return (UInt32) GetValue (CIM_Constants.SCSIBus()); } }
    public UInt16 SCSILogicalUnit { get { return (UInt16) GetValue (CIM_Constants.SCSILogicalUnit()); } }
    public UInt16 SCSIPort { get { return (UInt16) GetValue (CIM_Constants.SCSIPort()); } }
    public UInt16 SCSITargetId { get { return (UInt16) GetValue (CIM_Constants.SCSITargetId()); } }
    public UInt32 SectorsPerTrack { get { return (UInt32) GetValue (CIM_Constants.SectorsPerTrack()); } }
    public String SerialNumber { get { return (String) GetValue (CIM_Constants.SerialNumber()); } }
    public UInt32 Signature { get { return (UInt32) GetValue (CIM_Constants.Signature()); } }
    /// <summary>
    /// Size is not derived from the geometry properties below; it is read from GetValue on its own.
    /// </summary>
    public UInt64 Size { get { return (UInt64) GetValue (CIM_Constants.Size()); } }
    public String Status { get { return (String) GetValue (CIM_Constants.Status()); } }
    public UInt16 StatusInfo { get { return (UInt16) GetValue (CIM_Constants.StatusInfo()); } }
    public String SystemCreationClassName { get { return (String) GetValue (CIM_Constants.SystemCreationClassName()); } }
    public String SystemName { get { return (String) GetValue (CIM_Constants.SystemName()); } }
    /// <summary>
    /// Each geometry value is read separately, and nothing here checks that TotalCylinders,
    /// TotalHeads, TotalSectors and TotalTracks agree with each other.
    /// </summary>
    public UInt64 TotalCylinders { get { return (UInt64) GetValue (CIM_Constants.TotalCylinders()); } }
    public UInt32 TotalHeads { get { return (UInt32) GetValue (CIM_Constants.TotalHeads()); } }
    public UInt64 TotalSectors { get { return (UInt64) GetValue (CIM_Constants.TotalSectors()); } }
    public UInt64 TotalTracks { get { return (UInt64) GetValue (CIM_Constants.TotalTracks()); } }
    public UInt32 TracksPerCylinder { get { return (UInt32) GetValue (CIM_Constants.TracksPerCylinder()); } }
    /// <summary>
    /// Same as Win32_ComputerSystem.SetPowerState: the PowerState enum is stored as a boxed UInt16
    /// with the time, sent through Session.InvokeMethod, and the ReturnValue entry is unboxed as
    /// UInt32.
    /// </summary>
    public UInt32 SetPowerState (PowerState pPowerState, DateTime pTime)
    {
      IDictionary<String, Object> iOutput;
      var iInput = new Dictionary<String, Object>();
      iInput.Add (CIM_Constants.PowerState(), (UInt16) pPowerState);
      iInput.Add (CIM_Constants.Time(), pTime);
      iOutput = Session.InvokeMethod(this, CIM_Constants.SetPowerStateMethod(), iInput);
      return (UInt32) iOutput[CIM_Constants.ReturnValue()];
    }
    /// <summary>
    /// Takes no arguments, so no input dictionary is built and null goes to InvokeMethod as the
    /// input.
    /// </summary>
    public UInt32 Reset ()
    {
      IDictionary<String, Object> iOutput = Session.InvokeMethod(this, CIM_Constants.ResetMethod(), null);
      // A ReturnValue not boxed as UInt32 makes this unboxing throw instead of returning a code.
      return (UInt32) iOutput[CIM_Constants.ReturnValue()];
    }
  }
}
