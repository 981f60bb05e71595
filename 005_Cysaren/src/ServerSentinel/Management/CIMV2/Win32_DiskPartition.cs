/*
 * Exposes one WMI Win32_DiskPartition instance through typed, read-only properties and the same
 * SetPowerState and Reset calls as Win32_DiskDrive. Getters read by CIM_Constants name through the
 * base class's GetValue and unbox or cast the result. The methods build any input dictionary, call
 * the session from WmiWrapperBase and unbox ReturnValue as UInt32.
 */
using System;
using System.Management;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
  /// <summary>
  /// Declares the same ROOT\CIMV2 namespace as the drive and computer wrappers.
  /// </summary>
  [NamespaceAttribute("ROOT\\CIMV2")]
  public class Win32_DiskPartition : WmiWrapperBase
  {
    /// <summary>
    /// Only forwards the object and session; no state of its own is kept.
    /// </summary>
    public Win32_DiskPartition (ManagementBaseObject pManagementObject, WmiSession pSession) : base (pManagementObject, pSession) { }
    public UInt16 Access { get { return (UInt16) GetValue (CIM_Constants.Access()); } }
    public UInt16 Availability { get { return (UInt16) GetValue (CIM_Constants.Availability()); } }
    public UInt64 BlockSize { get { return (UInt64) GetValue (CIM_Constants.BlockSize()); } }
    public Boolean Bootable { get { return (Boolean) GetValue (CIM_Constants.Bootable()); } }
    public Boolean BootPartition { get { return (Boolean) GetValue (CIM_Constants.BootPartition()); } }
    public String Caption { get { return (String) GetValue (CIM_Constants.Caption()); } }
    public UInt32 ConfigManagerErrorCode { get { return (UInt32) GetValue (CIM_Constants.ConfigManagerErrorCode()); } }
    public Boolean ConfigManagerUserConfig { get { return (Boolean) GetValue (CIM_Constants.ConfigManagerUserConfig()); } }
    public String CreationClassName { get { return (String) GetValue (CIM_Constants.CreationClassName()); } }
    public String Description { get { return (String) GetValue (CIM_Constants.Description()); } }
    /// <summary>
    /// DeviceID carries KeyAttribute; it is the only key member in this class.
    /// </summary>
    [KeyAttribute] public String DeviceID { get { return (String) GetValue (CIM_Constants.DeviceID()); } }
    /// <summary>
    /// DiskIndex is read as an independent UInt32; nothing in this class links it to a
    /// Win32_DiskDrive object.
    /// </summary>
    public UInt32 DiskIndex { get { return (UInt32) GetValue (CIM_Constants.DiskIndex()); } }
    public Boolean ErrorCleared { get { return (Boolean) GetValue (CIM_Constants.ErrorCleared()); } }
    public String ErrorDescription { get { return (String) GetValue (CIM_Constants.ErrorDescription()); } }
    public String ErrorMethodology { get { return (String) GetValue (CIM_Constants.ErrorMethodology()); } }
    /// <summary>
    /// As with all value-type getters, a null from GetValue throws NullReferenceException, and a
    /// value boxed as a type other than UInt32 throws InvalidCastException.
    /// </summary>
    public UInt32 HiddenSectors { get { return (UInt32) GetValue (CIM_Constants.HiddenSectors()); } }
    public UInt32 Index { get { return (UInt32) GetValue (CIM_Constants.Index()); } }
    public DateTime InstallDate { get { return (DateTime) GetValue (CIM_Constants.InstallDate()); } }
    public UInt32 LastErrorCode { get { return (UInt32) GetValue (CIM_Constants.LastErrorCode()); } }
    public String Name { get { return (String) GetValue (CIM_Constants.Name()); } }
    public UInt64 NumberOfBlocks { get { return (UInt64) GetValue (CIM_Constants.NumberOfBlocks()); } }
    public String PNPDeviceID { get { return (String) GetValue (CIM_Constants.PNPDeviceID()); } }
    /// <summary>
    /// A new read-only wrapper is made on each read; a null array throws ArgumentNullException.
    /// </summary>
    public IEnumerable<PowerManagementCapability> PowerManagementCapabilities { get { return new ReadOnlyCollection<PowerManagementCapability>((PowerManagementCapability[])GetValue (CIM_Constants.PowerManagementCapabilities())); } }
    public Boolean PowerManagementSupported { get { return (Boolean) GetValue (CIM_Constants.PowerManagementSupported()); } }
    public Boolean PrimaryPartition { get { return (Boolean) GetValue (CIM_Constants.PrimaryPartition()); } }
    public String Purpose { get { return (String) GetValue (CIM_Constants.Purpose()); } }
    public Boolean RewritePartition { get { return (Boolean) GetValue (CIM_Constants.RewritePartition()); } }
    /// <summary>
    /// Size and NumberOfBlocks are separate reads; the getters do not compute one from the other or
    /// from BlockSize.
    /// </summary>
    public UInt64 Size { get { return (UInt64) GetValue (CIM_Constants.Size()); } }
    public UInt64 StartingOffset { get { return (UInt64) GetValue (CIM_Constants.StartingOffset()); } }
    public String Status { get { return (String) GetValue (CIM_Constants.Status()); } }
    public UInt16 StatusInfo { get { return (UInt16) GetValue (CIM_Constants.StatusInfo()); } }
    public String SystemCreationClassName { get { return (String) GetValue (CIM_Constants.SystemCreationClassName()); } }
    public String SystemName { get { return (String) GetValue (CIM_Constants.SystemName()); } }
    public String Type { get { return (String) GetValue (CIM_Constants.Type()); } }
    /// <summary>
    /// Converts the enum to UInt16 before boxing, passes it with the time to Session.InvokeMethod
    /// and unboxes ReturnValue as UInt32, which is then returned as is.
    /// </summary>
    public UInt32 SetPowerState (PowerState pPowerState, DateTime pTime)
    {
      IDictionary<String, Object> iOutput;
      var iInput = new Dictionary<String, Object>();
      iInput.Add (CIM_Constants.PowerState(), (UInt16) pPowerState);
      iInput.Add (CIM_Constants.Time(), pTime);
      iOutput = Session.InvokeMethod (this, CIM_Constants.SetPowerStateMethod(), iInput);
      return (UInt32) iOutput[CIM_Constants.ReturnValue()];
    }
    public UInt32 Reset ()
    {
      // With no arguments, null is passed in place of an input dictionary; the result unboxing
      // needs a ReturnValue boxed as UInt32.
      IDictionary<String, Object> iOutput = Session.InvokeMethod (this, CIM_Constants.ResetMethod(), null);
      return (UInt32) iOutput[CIM_Constants.ReturnValue()];
    }
  }
}
