/*
 * Holds directory statistics as plain settable properties: byte totals as long, file and folder
 * counts as int, and nullable timestamps so an unknown time can stay null. Nothing here computes
 * the values.
 */
using System;

namespace Cysaren.ServerSentinel.Utils
{
    public class DirectoryInformation
    {
        #region Properties

        public long AllocatedSize { get; set; }
        public DateTime? CreationTime { get; set; }
        public int FileCount { get; set; }
        public int FolderCount { get; set; }
        public DateTime? LastAccessTime { get; set; }
        public DateTime? LastWriteTime { get; set; }
        public long Size { get; set; }

        #endregion Properties
    }
}
