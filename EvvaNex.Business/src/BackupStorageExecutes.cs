/*
 * Plain data record of one execution run: ids, execution type, code, title, folder, status, detail
 * text, total and transferred sizes, and start, finish and create times held as strings. Execute,
 * Parent and Children link it to other records to form a progress tree.
 */
using System;
using System.Collections.Generic;

namespace EvvaNex.Business
{
    public class BackupStorageExecutes : IHasProgressChildren
    {
        public int Id { get; set; }

        public int Sid { get; set; }
        public int Tid { get; set; }

        public ExecutionType Type { get; set; }

        public string Code { get; set; }
        public string Title { get; set; }
        public string Folder { get; set; }
        public ExecuteStatusOption Status { get; set; }

        public string Detail { get; set; }
        public long TotalSize { get; set; }
        public long TransedSize { get; set; }
        public string StartTime { get; set; }
        public string FinishTime { get; set; }
        public string CreateTime { get; set; }

        public BackupStorageExecutes Execute { get; set; }
        public BackupStorageProgress Parent { get; set; }
        public IList<BackupStorageProgress> Children { get; set; }
    }

}
