/*
 * Exposes one WMI Win32_ComputerSystem instance as typed, read-only C# properties plus four calls
 * to the instance's WMI methods. Each getter hands a name string from CIM_Constants to the base
 * class's GetValue and unboxes or casts the result, wrapping string and capability arrays in a
 * ReadOnlyCollection. All four methods follow one pattern: they fill a dictionary of named input
 * arguments, pass it with this object to the session held by WmiWrapperBase, and unbox the
 * ReturnValue entry of the output as a UInt32. The constructor forwards the management object and
 * session to the base class, and every later member reaches them through GetValue or Session.
 */
using System;
using System.Management;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
  /// <summary>
  /// The doubled backslash is a C# escape, so the namespace string is ROOT\CIMV2; the same
  /// attribute appears on each class in this document.
  /// </summary>
  [NamespaceAttribute("ROOT\\CIMV2")]
  public class Win32_ComputerSystem : WmiWrapperBase
  {
    /// <summary>
    /// Only forwards the wrapped object and the session to WmiWrapperBase; the getters read through
    /// GetValue and the methods through Session, so nothing here works without what is passed in.
    /// </summary>
    public Win32_ComputerSystem (ManagementBaseObject pManagementObject, WmiSession pSession) : base (pManagementObject, pSession) { }
    /// <summary>
    /// Unboxing needs the value to be boxed as exactly UInt16: one boxed as Int32 throws
    /// InvalidCastException, and a null from GetValue throws NullReferenceException. The same holds
    /// for every value-type getter below, so none of them returns a default in those cases.
    /// </summary>
    public UInt16 AdminPasswordStatus { get { return (UInt16) GetValue (CIM_Constants.AdminPasswordStatus()); } }
    public Boolean AutomaticManagedPagefile { get { return (Boolean) GetValue (CIM_Constants.AutomaticManagedPagefile()); } }
    public Boolean AutomaticResetBootOption { get { return (Boolean) GetValue (CIM_Constants.AutomaticResetBootOption()); } }
    public Boolean AutomaticResetCapability { get { return (Boolean) GetValue (CIM_Constants.AutomaticResetCapability()); } }
    public UInt16 BootOptionOnLimit { get { return (UInt16) GetValue (CIM_Constants.BootOptionOnLimit()); } }
    public UInt16 BootOptionOnWatchDog { get { return (UInt16) GetValue (CIM_Constants.BootOptionOnWatchDog()); } }
    public Boolean BootROMSupported { get { return (Boolean) GetValue (CIM_Constants.BootROMSupported()); } }
    /// <summary>
    /// Reference-type casts let a null through, so string getters return null instead of throwing
    /// when GetValue does.
    /// </summary>
    public String BootupState { get { return (String) GetValue (CIM_Constants.BootupState()); } }
    public String Caption { get { return (String) GetValue (CIM_Constants.Caption()); } }
    public UInt16 ChassisBootupState { get { return (UInt16) GetValue (CIM_Constants.ChassisBootupState()); } }
    public String CreationClassName { get { return (String) GetValue (CIM_Constants.CreationClassName()); } }
    public Int16 CurrentTimeZone { get { return (Int16) GetValue (CIM_Constants.CurrentTimeZone()); } }
    public Boolean DaylightInEffect { get { return (Boolean) GetValue (CIM_Constants.DaylightInEffect()); } }
    public String Description { get { return (String) GetValue (CIM_Constants.Description()); } }
    public String DNSHostName { get { return (String) GetValue (CIM_Constants.DNSHostName()); } }
    public String Domain { get { return (String) GetValue (CIM_Constants.Domain()); } }
    public UInt16 DomainRole { get { return (UInt16) GetValue (CIM_Constants.DomainRole()); } }
    public Boolean EnableDaylightSavingsTime { get { return (Boolean) GetValue (CIM_Constants.EnableDaylightSavingsTime()); } }
    public UInt16 FrontPanelResetStatus { get { return (UInt16) GetValue (CIM_Constants.FrontPanelResetStatus()); } }
    public Boolean HypervisorPresent { get { return (Boolean) GetValue (CIM_Constants.HypervisorPresent()); } }
    public Boolean InfraredSupported { get { return (Boolean) GetValue (CIM_Constants.InfraredSupported()); } }
    /// <summary>
    /// Wraps the array in a read-only view without copying it; a null array makes the
    /// ReadOnlyCollection constructor throw ArgumentNullException, and each read makes a new
    /// wrapper.
    /// </summary>
    public IEnumerable<String> InitialLoadInfo { get { return new ReadOnlyCollection<String>((String[])GetValue (CIM_Constants.InitialLoadInfo())); } }
    /// <summary>
    /// GetValue must already hand back a boxed DateTime; a string or any other form fails the
    /// unboxing.
    /// </summary>
    public DateTime InstallDate { get { return (DateTime) GetValue (CIM_Constants.InstallDate()); } }
    public UInt16 KeyboardPasswordStatus { get { return (UInt16) GetValue (CIM_Constants.KeyboardPasswordStatus()); } }
    public String LastLoadInfo { get { return (String) GetValue (CIM_Constants.LastLoadInfo()); } }
    public String Manufacturer { get { return (String) GetValue (CIM_Constants.Manufacturer()); } }
    public String Model { get { return (String) GetValue (CIM_Constants.Model()); } }
    /// <summary>
    /// KeyAttribute marks Name as the only key property of this class.
    /// </summary>
    [KeyAttribute] public String Name { get { return (String) GetValue (CIM_Constants.Name()); } }
    public String NameFormat { get { return (String) GetValue (CIM_Constants.NameFormat()); } }
    public Boolean NetworkServerModeEnabled { get { return (Boolean) GetValue (CIM_Constants.NetworkServerModeEnabled()); } }
    public UInt32 NumberOfLogicalProcessors { get { return (UInt32) GetValue (CIM_Constants.NumberOfLogicalProcessors()); } }
    public UInt32 NumberOfProcessors { get { return (UInt32) GetValue (CIM_Constants.NumberOfProcessors()); } }
    /// <summary>
    /// Returned as is, not wrapped read-only like the string arrays, so callers get the array
    /// itself and can write to it.
    /// </summary>
    public Byte[] OEMLogoBitmap { get { return (Byte[]) GetValue (CIM_Constants.OEMLogoBitmap()); } }
    public IEnumerable<String> OEMStringArray { get { return new ReadOnlyCollection<String>((String[])GetValue (CIM_Constants.OEMStringArray())); } }
    public Boolean PartOfDomain { get { return (Boolean) GetValue (CIM_Constants.PartOfDomain()); } }
    public Int64 PauseAfterReset { get { return (Int64) GetValue (CIM_Constants.PauseAfterReset()); } }
    public UInt16 PCSystemType { get { return (UInt16) GetValue (CIM_Constants.PCSystemType()); } }
    public UInt16 PCSystemTypeEx { get { return (UInt16) GetValue (CIM_Constants.PCSystemTypeEx()); } }
    /// <summary>
    /// The array from GetValue is cast straight to PowerManagementCapability[], so its runtime type
    /// must allow that cast or InvalidCastException follows.
    /// </summary>
    public IEnumerable<PowerManagementCapability> PowerManagementCapabilities { get { return new ReadOnlyCollection<PowerManagementCapability>((PowerManagementCapability[])GetValue (CIM_Constants.PowerManagementCapabilities())); } }
    public Boolean PowerManagementSupported { get { return (Boolean) GetValue (CIM_Constants.PowerManagementSupported()); } }
    public UInt16 PowerOnPasswordStatus { get { return (UInt16) GetValue (CIM_Constants.PowerOnPasswordStatus()); } }
    public UInt16 PowerState { get { return (UInt16) GetValue (CIM_Constants.PowerState()); } }
    public UInt16 PowerSupplyState { get { return (UInt16) GetValue (CIM_Constants.PowerSupplyState()); } }
    public String PrimaryOwnerContact { get { return (String) GetValue (CIM_Constants.PrimaryOwnerContact()); } }
    public String PrimaryOwnerName { get { return (String) GetValue (CIM_Constants.PrimaryOwnerName()); } }
    public UInt16 ResetCapability { get { return (UInt16) GetValue (CIM_Constants.ResetCapability()); } }
    public Int16 ResetCount { get { return (Int16) GetValue (CIM_Constants.ResetCount()); } }
    public Int16 ResetLimit { get { return (Int16) GetValue (CIM_Constants.ResetLimit()); } }
    public IEnumerable<String> Roles { get { return new ReadOnlyCollection<String>((String[])GetValue (CIM_Constants.Roles()));} }
    public String Status { get { return (String) GetValue (CIM_Constants.Status()); } }
    public IEnumerable<String> SupportContactDescription { get { return new ReadOnlyCollection<String>((String[])GetValue (CIM_Constants.SupportContactDescription())); } }
    /// <summary>
    /// Nothing is cached in this class: each read of this or any other property calls GetValue
    /// again.
    /// </summary>
    public UInt16 SystemStartupDelay {  get { return (UInt16)GetValue(CIM_Constants.SystemStartupDelay()); } }
    public IEnumerable<String> SystemStartupOptions {  get { return new ReadOnlyCollection<String>((String[])GetValue(CIM_Constants.SystemStartupOptions())); } }
    public Byte SystemStartupSetting {  get { return (Byte)GetValue(CIM_Constants.SystemStartupSetting()); } }
    public String SystemType {  get { return (String)GetValue(CIM_Constants.SystemType()); } }
    public UInt16 ThermalState {  get { return (UInt16)GetValue(CIM_Constants.ThermalState()); } }
    public UInt64 TotalPhysicalMemory { get { return (UInt64) GetValue (CIM_Constants.TotalPhysicalMemory()); } }
    public String UserName { get { return (String) GetValue (CIM_Constants.UserName()); } }
    public UInt16 WakeUpType { get { return (UInt16) GetValue (CIM_Constants.WakeUpType()); } }
    public String Workgroup { get { return (String) GetValue (CIM_Constants.Workgroup()); } }
    /// <summary>
    /// In the parameter list PowerState resolves to the enum type, not to the UInt16 property of
    /// the same name, because a type position looks only for types. Sends the requested state and
    /// time to the WMI method and returns its UInt32 result code.
    /// </summary>
    public UInt32 SetPowerState (PowerState pPowerState, DateTime pTime)
    {
      IDictionary<String, Object> iOutput;
      var iInput = new Dictionary<String, Object>();
      // The enum is converted to UInt16 before boxing, so the input dictionary holds a UInt16, not
      // a PowerState value.
      iInput.Add (CIM_Constants.PowerState(), (UInt16) pPowerState);
      iInput.Add (CIM_Constants.Time(), pTime);
      iOutput = Session.InvokeMethod(this, CIM_Constants.SetPowerStateMethod(), iInput);
      // Unboxing needs ReturnValue to be boxed as UInt32; otherwise InvalidCastException is thrown
      // rather than a code returned.
      return (UInt32) iOutput[CIM_Constants.ReturnValue()];
    }
    /// <summary>
    /// Passes the new name and the credentials to the WMI Rename method and returns its result code
    /// unchanged; no argument is checked here.
    /// </summary>
    public UInt32 Rename (String pName, String pPassword, String pUserName)
    {
      IDictionary<String, Object> iOutput;
      var iInput = new Dictionary<String, Object>();
      // The Name key is the same one the Name property reads, used here as the method argument
      // name.
      iInput.Add (CIM_Constants.Name(), pName);
      iInput.Add (CIM_Constants.Password(), pPassword);
      iInput.Add (CIM_Constants.UserName(), pUserName);
      iOutput = Session.InvokeMethod(this, CIM_Constants.RenameMethod(), iInput);
      return (UInt32) iOutput[CIM_Constants.ReturnValue()];
    }
    /// <summary>
    /// Collects five arguments under their CIM_Constants names and returns the WMI result code;
    /// pFJoinOptions goes through as a raw UInt32 with no check here.
    /// </summary>
    public UInt32 JoinDomainOrWorkgroup (String pAccountOU, UInt32 pFJoinOptions, String pName, String pPassword, String pUserName)
    {
      IDictionary<String, Object> iOutput;
      var iInput = new Dictionary<String, Object>();
      iInput.Add (CIM_Constants.AccountOU(), pAccountOU);
      iInput.Add (CIM_Constants.FJoinOptions(), pFJoinOptions);
      iInput.Add (CIM_Constants.Name(), pName);
      iInput.Add (CIM_Constants.Password(), pPassword);
      iInput.Add (CIM_Constants.UserName(), pUserName);
      iOutput = Session.InvokeMethod(this, CIM_Constants.JoinDomainOrWorkgroupMethod(), iInput);
      return (UInt32) iOutput[CIM_Constants.ReturnValue()];
    }
    /// <summary>
    /// Same pattern as JoinDomainOrWorkgroup with three arguments; pFUnjoinOptions is passed as a
    /// raw UInt32.
    /// </summary>
    public UInt32 UnjoinDomainOrWorkgroup (UInt32 pFUnjoinOptions, String pPassword, String pUserName)
    {
      IDictionary<String, Object> iOutput;
      var iInput = new Dictionary<String, Object>();
      iInput.Add(CIM_Constants.FUnjoinOptions(), pFUnjoinOptions);
      iInput.Add(CIM_Constants.Password(), pPassword);
      iInput.Add(CIM_Constants.UserName(), pUserName);
      iOutput = Session.InvokeMethod(this, CIM_Constants.UnjoinDomainOrWorkgroupMethod(), iInput);
      return (UInt32)iOutput[CIM_Constants.ReturnValue()];
    }
  }
}
