/*
 * Checks free and total space of one named logical disk through the WMI Win32_LogicalDisk class on
 * a host, and keeps those two byte counts in a data object that derives used space and percentages
 * from them. Check opens a WmiSession with UncHost and Credential, queries FreeSpace and Size for
 * the disk whose Name matches DiskName, and either fills the sensor's WmiDiskSensorData or returns
 * an ERROR CheckResult. Check writes into SensorData cast to WmiDiskSensorData, the type
 * CreateSensorData returns. NHibernate attributes and the mapping class persist DiskName, the
 * drive type as an int, and the two raw byte counts.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.SensorControls;
using System.Xml.Serialization;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Management;
using System.Management;
using System.Net.Sockets;
using System.IO;
using Cysaren.DataModel.Sensors;
using Jam.TemplateEngine;
using Cysaren.ServerSentinel.Properties;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Stored as a joined subclass of WmiSensor whose rows link through the WmiSensor_Id column; it
    /// is hidden from the sensor list and marked obsolete in favour of DiskSensor.
    /// </summary>
    [Cysaren.DataModel.Attributes.SensorEditor(typeof(EditSensorWmiDisk))]
    [NHibernate.Mapping.Attributes.JoinedSubclass(0, ExtendsType = typeof(Cysaren.ServerSentinel.Sensors.WmiSensor))]
    [NHibernate.Mapping.Attributes.Key(1, Column = "WmiSensor_Id")]
    [Cysaren.DataModel.Attributes.SentinelObject(HelpUrl = "Sensors_DiskspaceSensor.html", Hide = true)]
    [Obsolete("Use DiskSensor instead.")]
    public class WmiDiskSensor : Cysaren.ServerSentinel.Sensors.WmiSensor, IProvideInitialSetup
    {
        DriveType _DiskType = DriveType.ALL;

        /// <summary>
        /// Keys under which DiskName and DiskUncPath are offered to the template engine.
        /// </summary>
        const string cPropertyDiskName = "DiskName";
        const string cPropertyDiskUncPath = "DiskUncPath";

        string _DiskName;
        [NHibernate.Mapping.Attributes.Property(Length=255)]
        [Category("4 WmiDiskSensor")]
        [Description("The name of the Disk to monitor")]
        [Jam.TemplateEngine.TemplateEngineSource(cPropertyDiskName, Jam.TemplateEngine.TemplateEngineUsage.Sensor)]
        [Cysaren.DataModel.Attributes.ImportantProperty()]
        public virtual string DiskName
        {
            get { return _DiskName; }
            // Truncated to 255 characters so the value fits the mapped column, which has Length
            // 255.
            set { _DiskName = value.Truncate(255); }
        }

        [Category("4 WmiDiskSensor")]
        [Description("A specific DriveType to monitor")]
        public virtual DriveType DiskType
        {
            get { return _DiskType; }
            set { _DiskType = value; }
        }

        /// <summary>
        /// Integer form of DiskType, mapped to the DiskType column and hidden from XML and the
        /// property grid; setting 3 casts back to the enum member whose value is 3.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Column = "DiskType")]
        [XmlIgnore, Browsable(false), Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        public virtual int DiskTypeInt
        {
            get { return (int)DiskType; }
            set { DiskType = (DriveType)value; }
        }

        [XmlIgnore()]
        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        [TemplateEngineSource(cPropertyDiskUncPath, TemplateEngineUsage.Sensor)]
        public virtual string DiskUncPath
        {
            get
            {
                // Without both a disk name and a host no share path can be formed, so an empty
                // string is returned.
                if (string.IsNullOrEmpty(DiskName) || string.IsNullOrEmpty(UncHost))
                    return string.Empty;

                // The colon becomes a dollar sign to form the admin share, so DiskName "c:" yields
                // UncHost followed by \c$\ on Windows.
                return UncHost + System.IO.Path.DirectorySeparatorChar + DiskName.Replace(':', '$') + System.IO.Path.DirectorySeparatorChar;
            }
        }

        public WmiDiskSensor()
        {
            // Win32_LogicalDisk lives in the CIMV2 namespace; in the query template, {0} takes the
            // disk name and {1} the drive type number.
            ManagementPath = "\\root\\CIMV2";
            Query = "select Name,DriveType,FreeSpace,Size from Win32_LogicalDisk where Name='{0}' and DriveType={1}";
        }

        public override void SetupInitialValues()
        {
            base.SetupInitialValues();

            // Runs after the base setup, then defaults to the system drive in the "c:" form that
            // matches Win32_LogicalDisk Name values.
            this.DiskName = "c:";
        }

        public override Cysaren.ServerSentinel.Conditions.Condition CreateDefaultCondition()
        {
            // Alerts when less than 3 percent is free: 2 GB free of 100 GB gives PercentageFree 2,
            // which is below 3 and triggers the default mail action.
            var condition = new ConditionRelation() { PropertyName = WmiDiskSensorData.cPropertyPercentageFree, Operator = ConditionOperator.LESSER, Value = "3" };
            condition.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
            return condition;
        }

        public override SensorData CreateSensorData()
        {
            return new WmiDiskSensorData();
        }

        public override Cysaren.DataModel.Sensors.CheckResult Check()
        {
            Cysaren.ServerSentinel.Management.WmiSession ws = null;
            Cysaren.ServerSentinel.Management.CIMV2.Win32_LogicalDisk disk = null;
            Cysaren.DataModel.Sensors.CheckResult checkResult;

            // The as cast gives null if SensorData is of another type.
            WmiDiskSensorData myData =this.SensorData as WmiDiskSensorData;

            try
            {
                // WMI names have no trailing backslash, so "d:\" is cut to its first two
                // characters, "d:", while "d:" passes unchanged.
                var diskname = this.DiskName.EndsWith(@"\", StringComparison.CurrentCultureIgnoreCase) ? this.DiskName.Substring(0, 2) : this.DiskName;

                ws = new WmiSession(this.UncHost, this.Credential);

                // Only FreeSpace and Size are selected and the rows are filtered by Name;
                // FirstOrDefault gives null when no disk on the host has that name.
                disk = ws.Query<Cysaren.ServerSentinel.Management.CIMV2.Win32_LogicalDisk>()
                    .Select(
                        x => x.FreeSpace,
                        x => x.Size)
                    .Where(x => x.Name == diskname)
                    .FirstOrDefault();

                if (disk == null)
                {
                    // An unknown disk is reported as ERROR, and the last stored byte counts stay
                    // untouched.
                    checkResult = new CheckResult(Cysaren.ServerSentinel.Properties.Resources.WmiDiskSensor_NoDataException, SensorStatus.ERROR);
                }
                else
                {
                    // WMI reports these sizes as unsigned 64-bit values, so they are converted to
                    // the long fields of the data object.
                    myData.SpaceFree = Convert.ToInt64(disk.FreeSpace);

                    myData.SpaceTotal = Convert.ToInt64(disk.Size);

                    checkResult = new Cysaren.DataModel.Sensors.CheckResult(SensorStatus.OK);
                }
            }
            catch (SocketException se)
            {
                // A network failure reaching the host passes its socket message through unchanged.
                checkResult = new CheckResult(se.Message, SensorStatus.ERROR);
            }
            catch (UnauthorizedAccessException)
            {
                // Rejected credentials map to a fixed resource message; the exception itself is
                // not kept.
                checkResult = new CheckResult(Cysaren.ServerSentinel.Properties.Resources.WmiDiskSensor_AccessException, SensorStatus.ERROR);
            }
            catch (ManagementException me)
            {
                // The WMI error code and the exception are stored on the data object for display,
                // while the result carries the invalid-namespace message. Exception types not
                // caught here propagate to the caller.
                myData.Status = me.ErrorCode.ToString();
                myData.Exception = me;
                checkResult = new CheckResult(Cysaren.ServerSentinel.Properties.Resources.WmiSensor_InvalidNamespaceException, SensorStatus.ERROR);
            }
            return checkResult;
        }
    }

    /// <summary>
    /// Holds the two measured byte counts; used space and both percentages are computed on each
    /// read and never stored.
    /// </summary>
    public class WmiDiskSensorData : WmiSensorDataBase
    {
        long _SpaceFree;
        long _SpaceTotal;

        public const string cPropertyPercentageFree = "PercentageFree";
        const string cPropertyPercentageUsed = "PercentageUsed";
        const string cPropertySpaceFree = "SpaceFree";
        const string cPropertySpaceTotal = "SpaceTotal";
        const string cPropertySpaceUsed = "SpaceUsed";

        [TemplateEngineSource(typeof(WmiDiskSensorData), cPropertySpaceFree, Jam.TemplateEngine.Groups.SensorData)]
        [Jam.TemplateEngine.TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(Cysaren.ServerSentinel.Converter.ByteUnitConverter))]
        [ReadOnly(true)]
        [Cysaren.DataModel.Attributes.Validation(Minimum="0")]
        [Cysaren.DataModel.Attributes.ImportantProperty()]
        public virtual long SpaceFree
        {
            get { return _SpaceFree; }
            set { _SpaceFree = value; }
        }

        [TemplateEngineSource(typeof(WmiDiskSensorData), cPropertySpaceTotal, Jam.TemplateEngine.Groups.SensorData)]
        [Jam.TemplateEngine.TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(Cysaren.ServerSentinel.Converter.ByteUnitConverter))]
        [ReadOnly(true)]
        [Cysaren.DataModel.Attributes.Validation(Minimum = "0")]
        public virtual long SpaceTotal
        {
            get { return _SpaceTotal; }
            set { _SpaceTotal = value; }
        }

        [TemplateEngineSource(typeof(WmiDiskSensorData), cPropertySpaceUsed, Jam.TemplateEngine.Groups.SensorData)]
        [Jam.TemplateEngine.TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(Cysaren.ServerSentinel.Converter.ByteUnitConverter))]
        [ReadOnly(true)]
        [Cysaren.DataModel.Attributes.Validation(Minimum = "0")]
        public virtual long SpaceUsed
        {
            // With 100 GB total and 30 GB free this gives 70 GB used.
            get { return this.SpaceTotal - this.SpaceFree; }
        }

        [TemplateEngineSource(typeof(WmiDiskSensorData), cPropertyPercentageUsed, Jam.TemplateEngine.Groups.SensorData)]
        [Jam.TemplateEngine.TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [TypeConverter(typeof(Cysaren.DataModel.Attributes.TypeConverterPercentage))]
        [Cysaren.DataModel.Attributes.Validation(Minimum = "0", Maximum="100")]
        public virtual double PercentageUsed
        {
            // Continuing the example, 70 / 100 * 100 = 70. When SpaceTotal is 0, as before any
            // successful check, the double division yields NaN.
            get { return ((double)SpaceUsed / (double)SpaceTotal) * 100; }
        }

        [TemplateEngineSource(typeof(WmiDiskSensorData), cPropertyPercentageFree, Jam.TemplateEngine.Groups.SensorData)]
        [Jam.TemplateEngine.TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [TypeConverter(typeof(Cysaren.DataModel.Attributes.TypeConverterPercentage))]
        [Cysaren.DataModel.Attributes.Validation(Minimum = "0", Maximum="100")]
        public virtual double PercentageFree
        {
            // 30 / 100 * 100 = 30; this is the value the default condition compares against 3. A
            // zero SpaceTotal gives NaN or infinity here.
            get { return ((double)SpaceFree / (double)SpaceTotal) * 100; }
        }
    }

    /// <summary>
    /// Uses NHibernate's union-subclass strategy and maps only SpaceFree and SpaceTotal, since the
    /// other values are derived from them.
    /// </summary>
    public class WmiDiskSensorDataMapping : NHibernate.Mapping.ByCode.Conformist.UnionSubclassMapping<WmiDiskSensorData>
    {
        public WmiDiskSensorDataMapping()
        {
            this.Property(x => x.SpaceFree);
            this.Property(x => x.SpaceTotal);
        }
    }

}
