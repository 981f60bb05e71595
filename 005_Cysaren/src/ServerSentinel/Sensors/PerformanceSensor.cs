/*
 * Reads a single Windows performance counter, identified by category, counter, instance and
 * machine name. Check passes these four properties to PerformanceCounterWrapper.QueryData and
 * stores a returned value in PerformanceCounterSensorData.Result. A null return becomes WARNING
 * and an InvalidOperationException becomes ERROR. The two static helpers read the start mode of
 * the performance host and remote registry services through the service control manager.
 * PerformanceCounterWrapper calls them before it starts those services.
 */
namespace Cysaren.ServerSentinel.Sensors
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.ServiceProcess;
   using System.Xml.Serialization;

   using Cysaren.DataModel.Attributes;
   using Cysaren.DataModel.Sensors;
   using Jam.Net;
   using Cysaren.ServerSentinel.Attributes;
   using Cysaren.ServerSentinel.Group;
   using Jam.TemplateEngine;
   using Jam.Win32Wrapper;

   using NHibernate.Mapping.Attributes;
   using System.Runtime.Serialization;

   /// <summary>
   /// Enthält die Klasse PerformanceSensor zur Überwachung von Windowsrechnern
   /// über Leistungsindikatoren.
   /// </summary>
   [SentinelObject(HelpUrl = "Sensors_PerformanceCounterSensor.html")]
   [TypeCategory(SensorCategory.OperatingSystem)]
   [Serializable]
   [JoinedSubclass(ExtendsType = typeof(Sensor))]
   [Key(1, Column = "Sensor_Id")]
   [DataContract]
   public class PerformanceSensor : Sensor
   {
      #region [Constants]
      /// <summary>
      /// Keys used by the TemplateEngineSource attributes on the matching properties.
      /// </summary>
      private const string cCounterName = "CounterName";

      private const string cCategoryName = "CategoryName";

      private const string cMachineName = "MachineName";

      private const string cInstanceName = "InstanceName";
      #endregion [Constants]

      #region [Attributes]

      /// <summary>
      /// Defaults to the loopback address, which Target also reports.
      /// </summary>
      private string m_MachineName = "127.0.0.1";

      private string m_CategoryName;

      private string m_CounterName;

      private string m_InstanceName;

      #endregion [Attributes]

      #region [Properties]
      /// <summary>
      /// Leistungsindikatorkategorie
      /// </summary>
      [NHibernate.Mapping.Attributes.Property]
      [ImportantProperty]
      [TemplateEngineSource(cCategoryName, "Sensor")]
      [DataMember]
      public virtual string CategoryName
      {
         get
         {
            return this.m_CategoryName;
         }

         set
         {
            this.m_CategoryName = value;
         }
      }

      /// <summary>
      /// Leistungsindikatorname
      /// </summary>
      [NHibernate.Mapping.Attributes.Property]
      [ImportantProperty]
      [TemplateEngineSource(cCounterName, "Sensor")]
      [DataMember]
      public virtual string CounterName
      {
         get
         {
            return this.m_CounterName;
         }

         set
         {
            this.m_CounterName = value;
         }
      }

      /// <summary>
      /// Bezeichner der zu Überwachenden Leistungindikatorinstanz
      /// </summary>
      [NHibernate.Mapping.Attributes.Property]
      [ImportantProperty]
      [TemplateEngineSource(cInstanceName, "Sensor")]
      [DataMember]
      public virtual string InstanceName
      {
         get
         {
            return this.m_InstanceName;
         }

         set
         {
            this.m_InstanceName = value;
         }
      }

      /// <summary>
      /// Bezeichnet den Server, auf dem die Leistungsindikatoren bezogen werden sollen.
      /// </summary>
      [NHibernate.Mapping.Attributes.Property]
      [ImportantProperty]
      [TemplateEngineSource(cMachineName, "Sensor")]
      [DataMember]
      public virtual string MachineName
      {
         get
         {
            return this.m_MachineName;
         }

         set
         {
            this.m_MachineName = value;
         }
      }

      /// <summary>
      /// Direct cast, so a SensorData of any other type throws InvalidCastException here instead of
      /// yielding null.
      /// </summary>
      [Browsable(false)]
      public virtual PerformanceCounterSensorData PerformanceCounterSensorData
      {
         get
         {
            return (PerformanceCounterSensorData)this.SensorData;
         }
      }

      /// <summary>
      /// Always an empty sequence, so this sensor offers no settings hints.
      /// </summary>
      [XmlIgnore]
      public override IEnumerable<string> SettingsHints
      {
         get
         {
            // Hint not needed
            return new string[0];
         }
      }

      public override string Target
      {
         get
         {
            return this.MachineName;
         }
      }
      #endregion [Properties]

      /// <summary>
      /// Erstellt eine neue Instanz von PerformanceSensor
      /// </summary>
      public PerformanceSensor()
      {
      }

      /// <summary>
      /// Überwacht den Indikator
      /// </summary>
      /// <returns>Objekt mit Informationen über den Check</returns>
      public override CheckResult Check()
      {
         try
         {
            // QueryData returns null when the machine could not be prepared, for example when it
            // is unreachable or a needed service is disabled. When the first sample is 0 it waits
            // a second and reads again, so a 0 can still come back and be stored.
            var result = PerformanceCounterWrapper.QueryData(
               this.CategoryName, this.CounterName, this.InstanceName, this.MachineName);

            if (result != null)
            {
               this.PerformanceCounterSensorData.Result = result.Value;
            }
            else
            {
               // The previous Result stays in place, and a missing value is reported as WARNING
               // rather than ERROR.
               return new CheckResult(Core.Properties.Resources.Performance_Sensor_Error_Sql, SensorStatus.WARNING);
            }

            return new CheckResult(SensorStatus.OK);
         }
         catch (InvalidOperationException e)
         {
            return new CheckResult(e.Message, e, SensorStatus.ERROR);
         }
      }

      /// <summary>
      /// Erstellt ein Sensordataobjekt für den PerformanceCounter
      /// </summary>
      /// <returns>Objekt mit Informationen über den Check</returns>
      public override SensorData CreateSensorData()
      {
         return new PerformanceCounterSensorData();
      }


      /// <summary>
      /// Connects to the host's service control manager, opens PerfHost for status queries only,
      /// and returns true unless its start mode is Disabled; Manual and Automatic both count as
      /// enabled.
      /// </summary>
      public static bool IsPerformanceHostServiceEnabled(string pHost)
      {
         const string KEY_PERFHOST = "PerfHost";

         // The nested using blocks release the service handle before the manager handle.
         using (var serviceControlManager = ServiceControlManager.Connect(pHost, ServiceControlManagerAccess.Connect))
         using (var performanceHostService = serviceControlManager.OpenService(KEY_PERFHOST, ServiceAccess.QueryStatus))
         {
            return performanceHostService.StartMode != ServiceStartMode.Disabled;
         }
      }

      public static bool IsRemoteRegistryServiceEnabled(string pHost)
      {
         const string KEY_REMOTEREGISTRY = "RemoteRegistry";

         // The local machine needs no remote registry access, so it returns true without querying
         // any service.
         if (Network.IsLocalHost(pHost))
         {
            return true;
         }

         // Same check as for PerfHost, but against the RemoteRegistry service on the given host.
         using (var serviceControlManager = ServiceControlManager.Connect(pHost, ServiceControlManagerAccess.Connect))
         using (var performanceHostService = serviceControlManager.OpenService(KEY_REMOTEREGISTRY, ServiceAccess.QueryStatus))
         {
            return performanceHostService.StartMode != ServiceStartMode.Disabled;
         }
      }
   }
}
