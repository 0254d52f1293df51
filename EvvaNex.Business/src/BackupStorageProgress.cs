/*
 * Plain data record of one progress entry: Size and Tans counters, item type, name and full name,
 * status, an integer Value, start, finish and create times held as strings, and detail and message
 * text.
 */
using System;
using System.Collections.Generic;

namespace EvvaNex.Business
{
    public class BackupStorageProgress : IHasProgressChildren
    {
        public int Id { get; set; }

        public int Eid { get; set; }
        public long Size { get; set; }
        public long Tans { get; set; }
        public FtpItemTypeOption Type { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public ProgressStatusOption Status { get; set; }
        public int Value { get; set; }
        public string StartTime { get; set; }
        public string FinishTime { get; set; }
        public string CreateTime { get; set; }
        public string Detail { get; set; }
        public string Message { get; set; }

        public BackupStorageExecutes Execute { get; set; }

        /// <summary>
        /// Parent and Children let entries nest into a tree, while Execute points back to a
        /// BackupStorageExecutes record.
        /// </summary>
        public BackupStorageProgress Parent { get; set; }
        public IList<BackupStorageProgress> Children { get; set; }
    }

}
