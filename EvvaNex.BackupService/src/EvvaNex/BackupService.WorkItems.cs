/*
 * Holds the two thread-pool callbacks of the service. ExecuteJob runs one backup command and then
 * drops it from the owner's table of running commands. FolderCleaner recursively deletes the
 * folder of one execution record. Both log any exception and do not rethrow it.
 */
using EvvaNex.Business;
using System;
using System.IO;

namespace EvvaNex
{
    public partial class BackupService
    {
        private sealed class ExecuteJob
        {
            public EvvaNexExecuteCommand Command;

            public BackupService Owner;

            public BackupStorageExecutes ExecuteRecord;

            internal void RunCommand(object state)
            {
                try
                {
                    try
                    {
                        Command.Execute();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "任务执行时出现问题：");
                    }
                }
                finally
                {
                    // Runs in finally, so the entry that ExecuteTask added under the record Id is
                    // removed even when Execute fails.
                    Owner._commands.Remove(ExecuteRecord.Id);
                }

                _logger.Trace(string.Format("目前子线程数：{0}", Owner._commands.Count));
            }
        }

        private sealed class FolderCleaner
        {
            public BackupStorageExecutes ExecuteRecord;

            internal void DeleteFolder(object state)
            {
                try
                {
                    // A folder that does not exist is skipped, and delete errors are logged
                    // instead of escaping the pool thread.
                    if (Directory.Exists(ExecuteRecord.Folder))
                    {
                        Directory.Delete(ExecuteRecord.Folder, true);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "DelExecutingFile 方法出现问题：");
                }
            }
        }
    }
}
