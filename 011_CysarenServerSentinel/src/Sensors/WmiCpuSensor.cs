/*
 * Samples CPU load, disk load and memory for one host over WMI in the CIMV2 namespace and stores
 * the readings in a WmiCpuSensorData object. Check reads the raw processor and physical-disk
 * counters once and reads the two memory values. It then sleeps for what is left of SleepInterval
 * and reads the raw counters again. Load percentages come from the change in each raw counter
 * divided by the change in its 100-nanosecond timestamp. The values feed the default condition,
 * which fires above 75 percent CPU usage.
 */
using System;
using System.Runtime.Serialization;
using NHibernate.Mapping.Attributes;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Management;
using System.Threading;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Management;
using KeyAttribute = NHibernate.Mapping.Attributes.KeyAttribute;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.DataModel.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    [JoinedSubclass(0, ExtendsType = typeof(WmiSensor))]
    [Key(1, Column = "WmiSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_SystemloadSensor.html")]
    [TypeCategory(SensorCategory.OperatingSystem)]
    [SentinelSince(Version = "1.6.0.4")]
    [DataContract]
    public class WmiCpuSensor : WmiSensor, IProvideInitialSetup
    {
        /// <summary>
        /// Hidden from the editor because the constructor fixes the namespace for this sensor.
        /// </summary>
        [Visibility(Visibility.None)]
        public override string ManagementPath
        {
            get { return base.ManagementPath; }
            set { base.ManagementPath = value; }
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(WmiCpuSensor));
        /// <summary>
        /// Milliseconds between the two counter samples; matches the DefaultValue of 500 declared
        /// on SleepInterval.
        /// </summary>
        private int sleepInterval = 500;

        public WmiCpuSensor()
        {
            ManagementPath = @"\root\CIMV2";
        }

        [Property]
        [System.ComponentModel.DefaultValue( 500 )]
        [System.ComponentModel.Browsable( false )]
        [Visibility(Visibility.None)]
        [DataMember]
        public virtual int SleepInterval
        {
            get { return sleepInterval; }
            set { sleepInterval = value; }
        }

        /// <summary>
        /// Check casts SensorData to WmiCpuSensorData, so this factory must keep returning that
        /// type or the cast will throw.
        /// </summary>
        public override SensorData CreateSensorData()
        {
            return new WmiCpuSensorData();
        }

        /// <summary>
        /// Builds a condition that triggers when the sampled CpuUsagePercent exceeds 75 and sends
        /// the configuration's default mail action.
        /// </summary>
        public override Cysaren.ServerSentinel.Conditions.Condition CreateDefaultCondition()
        {
            var condition = new ConditionRelation
            {
                Description = String.Format(System.Globalization.CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name),
                Criterion = new BinaryCriterion("CpuUsagePercent", BinaryOperator.GreaterThan, 75),
            };
            condition.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
            return condition;
        }

        /// <summary>
        /// Hidden like ManagementPath, since Check builds its own typed queries instead of a user
        /// query.
        /// </summary>
        [Visibility(Visibility.None)]
        public override string Query
        {
            get { return base.Query; }
            set { base.Query = value; }
        }
        
        /// <summary>
        /// Takes two samples of the raw counters SleepInterval milliseconds apart and turns their
        /// differences into percentages. Socket and access errors become an ERROR result, and any
        /// other exception leaves the method.
        /// </summary>
        public override CheckResult Check()
        {
            // Resets the data object first so no reading from an earlier check is left behind.
            ResetSensorData();
            var sensorData = (WmiCpuSensorData)SensorData;

            var session = new WmiSession(UncHost, Credential);

            // The query is built once and run twice, before and after the sleep, so both samples
            // read the same _Total instance.
            var query1 = session.Query<Win32_PerfRawData_PerfOS_Processor>()
                .Select( x => x.PercentProcessorTime, x => x.Timestamp_Sys100NS)
                .Where( x => x.Name == "_Total" );

            try
            {
                var data1 = query1.FirstOrDefault();
                // Without a first processor sample no delta can be computed, so the check fails
                // straight away.
                if (data1 == null)
                {
                    throw new SensorCheckException("Error querying CPU load. Could not access class Win32_PerfRawData_PerfOS_Processor.");
                }

                var percentProcessorTime1 = Convert.ToDouble(data1.PercentProcessorTime);
                var ticks1 = data1.Timestamp_Sys100NS;

                // These stay 0 if the disk query fails, and the disk calculation below then works
                // from zeros.
                ulong ticks2 = 0;
                ulong percentDiskTime1 = 0;

                // timestamp 2, done within the same query to get a more accurate reading on the 
                // percent disk time data.
                var query3 = session.Query<Win32_PerfRawData_PerfDisk_PhysicalDisk>()
                    .Select(x => x.PercentDiskTime, x => x.Timestamp_Sys100NS)
                    .Where(x => x.Name == "_Total");

                try
                {
                    // This read is the disk baseline. A failure here is only logged, and the CPU
                    // and memory readings still go ahead.
                    var data3 = query3.FirstOrDefault();

                    ticks2 = data3.Timestamp_Sys100NS;
                    percentDiskTime1 = data3.PercentDiskTime;
                }
                catch (Exception ex)
                {
                    log.Debug("unable to query base time, " + ex, null);                    
                }
                
                // Times the memory queries so their cost counts as part of the sampling interval.
                var startTicks = Environment.TickCount;

                var query2 = session.Query<Win32_PerfRawData_PerfOS_Memory>()
                    .Select(x => x.AvailableBytes)
                    .FirstOrDefault();
                // AvailableBytes is in bytes, and MemoryAvailablePercentage divides it by the
                // total that is stored next.
                sensorData.MemoryAvailable = (long)query2.AvailableBytes;

                var query4 = session.Query<Win32_ComputerSystem>()
                    .Select(x => x.TotalPhysicalMemory)
                    .FirstOrDefault();
                sensorData.MemoryTotal = (long)query4.TotalPhysicalMemory;

                startTicks = Environment.TickCount - startTicks;
                // For example, with SleepInterval 500 and memory queries taking 120 ms, the thread
                // sleeps 380 ms. If the queries took 500 ms or more, it does not sleep at all.
                var springTime = SleepInterval - startTicks;
                if (springTime > 0)
                {
                    Thread.Sleep(springTime);
                }

                // check cpu load 2 and timestamp 2
                data1 = query1.FirstOrDefault();

                // The second sample is paired with the first one taken before the sleep.
                var percentProcessorTime2 = Convert.ToDouble(data1.PercentProcessorTime);
                var ticks2_2 = data1.Timestamp_Sys100NS;

                // do sloppy sanity check on timestamps, we do not expect them to be equal though
                if (ticks2_2 - ticks1 != 0)
                {
                    // The raw processor counter counts idle time in 100 ns units. If idle grew by
                    // 4,000,000 while the timestamp grew by 5,000,000, then (1 − 0.8) × 100 gives
                    // 20 percent.
                    sensorData.CpuUsagePercent = (float)((1 - (percentProcessorTime2 - percentProcessorTime1) / (ticks2_2 - ticks1)) * 100);
                    // Clamps negative results, which occur when the idle delta slightly exceeds
                    // the timestamp delta.
                    if( sensorData.CpuUsagePercent < 0.0 ) {
                        sensorData.CpuUsagePercent = 0.0f;
                    }
                }

                ulong ticks4 = 0;
                ulong percentDiskTime2 = 0;

                try
                {
                    var data5 = query3.FirstOrDefault();

                    ticks4 = data5.Timestamp_Sys100NS;
                    percentDiskTime2 = data5.PercentDiskTime;
                }
                catch (Exception)
                {
                    // if this fails, that's fine, it does sometimes for some odd reason, we're tracking it after all already
                }

                // Decimal keeps the large raw counter values exact before they are scaled and
                // divided.
                var diskTimeStart = Convert.ToDecimal( percentDiskTime1 );
                var diskTimeEnd = Convert.ToDecimal( percentDiskTime2 );

                // If either disk read failed, the timestamps stay equal or at 0, and
                // DiskLoadPercent keeps its reset value.
                if( ticks4 - ticks2 != 0 ) {
                    // here. you CAN argue if we're using enough precision to represent this correctly
                    // however, we're trying stop monitoring halfway going through this code.
                    // if we don't do the conversions as we do, we'll have a huge difference causing us to exceed 100% as 
                    // we're very precise.
                    var diff = ( diskTimeEnd - diskTimeStart ) * 100;
                    // For example, a disk-time delta of 1,000,000 over a timestamp delta of
                    // 5,000,000 gives 100,000,000 / 5,000,000 = 20 percent.
                    var relativeSize = (ticks4 - ticks2);
                    decimal value = 0;
                    if( relativeSize != 0 ) {
                        value = diff / Convert.ToDecimal(relativeSize);
                    }

                    sensorData.DiskLoadPercent = (float) value;
                    // Caps overshoot, since disk time can grow faster than the sampled interval.
                    if (sensorData.DiskLoadPercent > 100.0f) {
                        sensorData.DiskLoadPercent = 100.0f;
                    }
                }
            }
            catch (System.Net.Sockets.SocketException se)
            {
                // A host that cannot be reached is reported as an ERROR result with the socket
                // message, not as an exception.
                return new CheckResult(se.Message, SensorStatus.ERROR);
            }
            catch (UnauthorizedAccessException)
            {
                // Denied access is reported with a fixed resource message.
                return new CheckResult(Properties.Resources.CreateCounterCategoryAccessDenied, SensorStatus.ERROR);
            }

            // OK here only means sampling finished, and conditions then judge the values.
            return new CheckResult(SensorStatus.OK);
        }

        // grabs the performance counter value from the machine's operating system
        private double GetPerformanceCounterNumber(string categoryName, string counterName, string instanceName)
        {
            // Reads a single counter through a PerformanceSensor aimed at the same UncHost. It
            // runs that sensor's Check and returns the Result it recorded.
            var performanceSensor = new PerformanceSensor
            {
                CategoryName = categoryName,
                CounterName = counterName,
                MachineName = UncHost,
                InstanceName = instanceName
            };
            performanceSensor.Check();
            return performanceSensor.PerformanceCounterSensorData.Result;
        }
    }
}
