/*
 * Wraps instances of the SystemRestore class in the WMI namespace ROOT\DEFAULT and exposes that
 * class's static methods. Instance properties read named values through GetValue from
 * WmiWrapperBase. Each static method packs its arguments into a name-to-value dictionary, calls
 * InvokeStaticMethod on the given session and reads the output. CreateRestorePoint hands that
 * output to ThrowExceptionOnError, while Enable, Disable, Restore and GetLastRestoreStatus return
 * the raw ReturnValue for the caller to check.
 */
using System.Collections.Generic;
using System.Management;

namespace Cysaren.ServerSentinel.Management.DEFAULT
{
   [Namespace(@"ROOT\DEFAULT")]
   public class SystemRestore: WmiWrapperBase
   {
      public SystemRestore(ManagementBaseObject pManagementObject, WmiSession pSession)
         : base(pManagementObject, pSession)
      {
      }

      public string CreationTime => (string)GetValue("CreationTime");
      public string Description => (string)GetValue("Description");
      /// <summary>
      /// The boxed value is unboxed as uint first and only then cast, because unboxing must match
      /// the boxed type exactly whatever the enum's underlying type is.
      /// </summary>
      public EventType EventType => (EventType)(uint)GetValue("EventType");
      public RestorePointType RestorePointType => (RestorePointType)(uint)GetValue("RestorePointType");
      /// <summary>
      /// SequenceNumber identifies a restore point and is the value Restore takes.
      /// </summary>
      [Key]
      public uint SequenceNumber => (uint)GetValue("SequenceNumber");

      public static void CreateRestorePoint(WmiSession pWmiSession, string pDescription, EventType pEventType, RestorePointType pRestorePointType)
      {
         IDictionary<string, object> goParams = new Dictionary<string, object>();
         goParams.Add("Description", pDescription);
         // Enum arguments are passed as uint, the same type the properties above unbox from.
         goParams.Add("EventType", (uint)pEventType);
         goParams.Add("RestorePointType", (uint)pRestorePointType);
         IDictionary<string, object> goResult = pWmiSession.InvokeStaticMethod<SystemRestore>("CreateRestorePoint", goParams);
         ThrowExceptionOnError(goResult);
      }

      public static uint Enable(WmiSession pWmiSession, string pDrive, bool pWaitTillEnabled)
      {
         IDictionary<string, object> goParams = new Dictionary<string, object>();
         goParams.Add("Drive", pDrive);
         goParams.Add("WaitTillEnabled", pWaitTillEnabled);
         IDictionary<string, object> goResult = pWmiSession.InvokeStaticMethod<SystemRestore>("Enable", goParams);
         // Indexing throws KeyNotFoundException if the output lacks ReturnValue, and the cast
         // throws if the value is not a boxed uint.
         return (uint)goResult["ReturnValue"];
      }

      public static uint Disable(WmiSession pWmiSession, string pDrive)
      {
         IDictionary<string, object> goParams = new Dictionary<string, object>();
         goParams.Add("Drive", pDrive);
         IDictionary<string, object> goResult = pWmiSession.InvokeStaticMethod<SystemRestore>("Disable", goParams);
         return (uint)goResult["ReturnValue"];
      }

      public static uint Restore(WmiSession pWmiSession, uint pSequenceNumber)
      {
         IDictionary<string, object> goParams = new Dictionary<string, object>();
         goParams.Add("SequenceNumber", pSequenceNumber);
         IDictionary<string, object> goResult = pWmiSession.InvokeStaticMethod<SystemRestore>("Restore", goParams);
         return (uint)goResult["ReturnValue"];
      }

      public static uint GetLastRestoreStatus(WmiSession pWmiSession)
      {
         // This method takes no inputs, so null is passed instead of a parameter dictionary.
         IDictionary<string, object> goResult = pWmiSession.InvokeStaticMethod<SystemRestore>("GetLastRestoreStatus", null);
         return (uint)goResult["ReturnValue"];
      }
   }
}
