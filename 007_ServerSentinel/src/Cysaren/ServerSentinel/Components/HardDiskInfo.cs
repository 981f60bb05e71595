/*
 * Holds one physical disk for display: its device ID, caption, instance name and the logical
 * drives found on its partitions. HardDiskComboBox.Load fills InstanceName with the PNPDeviceID
 * that SelectItem later compares to WMIObject.DiskName, and sets Duplicate when an earlier disk
 * has the same caption, ignoring case.
 */
#region Using

using System.Collections.Generic;
using System.Globalization;
using Cysaren.ExtensionMethods;

#endregion

namespace Cysaren.ServerSentinel.Components
{
    public class HardDiskInfo
    {
        #region Class Variables...

        private string id;
        private string caption;
        /// <summary>
        /// Created once in the constructor and exposed without a setter, so Load adds drives to
        /// this list rather than replacing it.
        /// </summary>
        private readonly List<string> logicalDrives;

        #endregion Class Variables...

        #region Properties...

        public string DeviceID
        {
            get { return id; }
            set { id = value; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        private string instanceName;

        public string InstanceName
        {
            get { return instanceName; }
            set { instanceName = value; }
        }

        public List<string> LogicalDrives
        {
            get { return logicalDrives; }
        }

        private bool duplicate;

        public bool Duplicate
        {
            get { return duplicate; }
            set { duplicate = value; }
        }

        #endregion Properties...

        #region Methods...

        /// <summary>
        /// The combo box lists items through ToString, so this is the text shown: the caption, then
        /// the logical drives inside parentheses.
        /// </summary>
        public override string ToString()
        {
            string value = string.Format(CultureInfo.InvariantCulture, "{0} ({1})",
                                 Caption, LogicalDrives.ToString(", "));

            return value;
        }

        #endregion Methods...

        #region Constructor...

        public HardDiskInfo()
        {
            logicalDrives = new List<string>();
        }

        #endregion Constructor...
    }
}
