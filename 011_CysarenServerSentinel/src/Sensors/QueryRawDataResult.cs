/*
 * Carries the two raw figures that WmiProcessSensor.QueryCpuLoad returns, a CPU load and a
 * private-bytes count, as a mutable pair whose values WmiServiceSensor.Check copies onto its
 * sensor data.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    public class QueryRawDataResult
    {
        #region Members

        private int _cpuLoad;
        private long _privateBytes;

        #endregion


        #region Properties

        public int CpuLoad
        {
            get
            {
                return _cpuLoad;
            }
            set
            {
                _cpuLoad = value;
            }
        }

        public long PrivateBytes
        {
            get
            {
                return _privateBytes;
            }
            set
            {
                _privateBytes = value;
            }
        }

        #endregion

        #region Constructors && Destructors

        /// <summary>
        /// Assigns through the property setters, which store both values unchecked, so no range is
        /// enforced at construction.
        /// </summary>
        public QueryRawDataResult(int pCpuLoad, long pPrivateBytes)
        {
            CpuLoad = pCpuLoad;
            PrivateBytes = pPrivateBytes;
        }

        #endregion
    }
}
