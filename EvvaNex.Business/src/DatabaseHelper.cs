/*
 * Keeps the program's persistent state in separate SQLite files under a data folder beside the
 * executable: one for backup tasks, one for execution records, one per execution for item-level
 * progress, and two log files that are read together. InitializeDatabase has to run first, because
 * it turns the relative connection strings into absolute ones and creates any missing files with
 * their tables. The query methods open a fresh connection per call and close it before returning,
 * except GetTasks, which hands an open reader to its caller. Each file is serialized by a static
 * lock: one for tasks, one for executions, one for logs, and one per progress file kept in a
 * dictionary. Rows become objects through two private reader converters, and CalcTasksStatList
 * combines tasks with executions to derive counts, speed and status in memory. Most methods log
 * failures and return a default, but ExistExecute, InsertExecute, HasUnfinishedExecute, GetTasks
 * and GetLogsTable log and rethrow.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.IO;

namespace EvvaNex.Business
{
    /// <summary>
    /// The class holds only static members, so every caller in the process shares the same
    /// connection strings, locks, progress flag and progress-lock dictionary.
    /// </summary>
    public class DatabaseHelper
    {
        /// <summary>
        /// Shared NLog logger that receives each caught exception together with a short label
        /// naming the failing operation.
        /// </summary>
        private static ILogger logger = LogManager.GetCurrentClassLogger();

        // 数据库文件所在文件夹
        private static string dataDirectory = "data";
        // 任务数据库连接字符串
        private static string taskConnectionString = "Data Source=task.db;Version=3;DefaultTimeout=30;";
        // 执行数据库连接字符串
        private static string execConnectionString = "Data Source=exec.db;Version=3;DefaultTimeout=30;";
        // 服务日志数据库连接字符串
        public static string serLogsConnectionString = "Data Source=service_logs.db;Version=3;DefaultTimeout=30;";
        // 设置日志数据库连接字符串
        public static string setLogsConnectionString = "Data Source=setting_logs.db;Version=3;DefaultTimeout=30;";

        // task数据库锁
        private static readonly object dbLockTask = new object();
        // exec数据库锁
        private static readonly object dbLockExec = new object();
        // logs数据库锁
        private static readonly object dbLockLogs = new object();
        // prog数据库锁
        private static readonly IDictionary<string, object> dbLockProgDic = new Dictionary<string, object>();
        // 是否保存进度
        private static bool saveProgress = false;
        // 数据库初始化
        public static void InitializeDatabase()
        {
            // Builds absolute paths under the executable's base directory, rewrites all four
            // connection strings, then creates each missing database file with its table. Only the
            // file's existence is checked, so a file that exists without its table is left as it
            // is. Calling this again does not nest the folder, because Path.Combine returns the
            // second argument unchanged when it is already absolute. Any exception is logged and
            // swallowed, so later files may stay uncreated and, if the failure comes early, the
            // connection strings still name bare file names in the current directory.
            try
            {
                // 拼接数据库文件所在路径
                dataDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataDirectory);
                // 判断文件夹是否存在
                if (!Directory.Exists(dataDirectory))
                {
                    // 创建文件夹
                    Directory.CreateDirectory(dataDirectory);
                }
                // 拼接数据库文件路径
                string taskDatabaseFile = Path.Combine(dataDirectory, "task.db");
                // 拼接数据库文件路径
                string execDatabaseFile = Path.Combine(dataDirectory, "exec.db");
                // 拼接数据库文件路径
                string serLogsDatabaseFile = Path.Combine(dataDirectory, "service_logs.db");
                // 拼接数据库文件路径
                string setLogsDatabaseFile = Path.Combine(dataDirectory, "setting_logs.db");

                // 初始化taskDB的连接字符串
                taskConnectionString = "Data Source=" + taskDatabaseFile + ";Version=3;DefaultTimeout=30;";
                // 初始化execDB的连接字符串
                execConnectionString = "Data Source=" + execDatabaseFile + ";Version=3;DefaultTimeout=30;";
                // 初始化serLogsDB的连接字符串
                serLogsConnectionString = "Data Source=" + serLogsDatabaseFile + ";Version=3;DefaultTimeout=30;";
                // 初始化setLogsDB的连接字符串
                setLogsConnectionString = "Data Source=" + setLogsDatabaseFile + ";Version=3;DefaultTimeout=30;";

                // The task table is created only together with a brand-new file; its column names
                // must match those read by dataReaderToTask and written by InsertTask and the
                // update methods.
                if (!File.Exists(taskDatabaseFile))
                {
                    // 如果不存在，则创建数据库文件
                    SQLiteConnection.CreateFile(taskDatabaseFile);
                    // 创建数据库连接
                    using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                    {
                        // 打开连接
                        connection.Open();
                        // 创建表
                        string createTableQuery = @"
                        CREATE TABLE IF NOT EXISTS task (
                            id INTEGER PRIMARY KEY AUTOINCREMENT,
                            sid INTEGER,
                            pre_exec TEXT,
                            server_path TEXT,
                            every_minutes TEXT,
                            weekly TEXT,
                            immediately INTEGER,
                            immediately_code TEXT,
                            unfinished_handling INTEGER,
                            server_ip TEXT,
                            server_port INTEGER,
                            data_port_start INTEGER,
                            data_port_end INTEGER,
                            trans_password TEXT,
                            thread_count INTEGER,
                            client_path TEXT,
                            keep_count INTEGER,
                            status INTEGER,
                            mode INTEGER,
                            running_count INTEGER,
                            failed_count INTEGER,
                            success_count INTEGER,
                            avg_speed INTEGER,
                            create_time TEXT
                        )";
                        using (SQLiteCommand command = new SQLiteCommand(createTableQuery, connection))
                        {
                            // Runs the DDL; the using blocks dispose the command and then the
                            // connection, so this file is closed before the next database is
                            // checked.
                            command.ExecuteNonQuery();
                        }
                    }
                }

                // Same pattern for the execution table; its tid column links each record to a task
                // id and is what CalcTasksStatList, HasUnfinishedExecute, DeleteExecuteByTid and
                // the per-task lists filter on.
                if (!File.Exists(execDatabaseFile))
                {
                    // 如果不存在，则创建数据库文件
                    SQLiteConnection.CreateFile(execDatabaseFile);
                    // 创建数据库连接
                    using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                    {
                        // 打开连接
                        connection.Open();
                        // 创建表
                        string createTableQuery = @"
                        CREATE TABLE IF NOT EXISTS exec (
                            id INTEGER PRIMARY KEY AUTOINCREMENT,
                            sid INTEGER,
                            tid INTEGER,
                            type INTEGER,
                            code TEXT,
                            title TEXT,
                            folder TEXT,
                            status INTEGER,
                            detail TEXT,
                            total_size INTEGER,
                            transed_size INTEGER,
                            start_time TEXT,
                            finish_time TEXT,
                            create_time TEXT
                        )";
                        using (SQLiteCommand command = new SQLiteCommand(createTableQuery, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }                
                // 创建表
                string createTableQueryLogs = @"
                CREATE TABLE logs (
                    id INTEGER PRIMARY KEY AUTOINCREMENT,
                    date TEXT,
                    level TEXT,
                    message TEXT,
                    exception TEXT
                );";
                // Both log files share this one table definition. It has no IF NOT EXISTS, and it
                // runs only on a file that CreateFile has just produced empty.
                if (!File.Exists(serLogsDatabaseFile))
                {
                    // 如果不存在，则创建数据库文件

                    SQLiteConnection.CreateFile(serLogsDatabaseFile);

                    // 创建数据库连接
                    using (SQLiteConnection connection = new SQLiteConnection(serLogsConnectionString))
                    {
                        // 打开连接
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(createTableQueryLogs, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }

                // The setting log file gets the identical logs table, so GetLogsTable can run the
                // same query against both files and merge the results.
                if (!File.Exists(setLogsDatabaseFile))
                {
                    // 如果不存在，则创建数据库文件

                    SQLiteConnection.CreateFile(setLogsDatabaseFile);

                    // 创建数据库连接
                    using (SQLiteConnection connection = new SQLiteConnection(setLogsConnectionString))
                    {
                        // 打开连接
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(createTableQueryLogs, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failure is only logged; callers get no signal, and later queries against a
                // missing table fail inside their own try blocks.
                logger.Error(e, "InitializeDatabase failed");
            }
        }

        // 数据库初始化
        public static void InitializeProgressDatabase(int tid, int eid)
        {
            // Every progress method starts with this guard, so while saveProgress is false no prog
            // file is created, read, written or deleted, and the lock dictionary is left
            // untouched.
            if (!saveProgress) return;
            // 拼接数据库文件名
            string progDatabaseFileName = string.Format("prog_{0}_{1}.db", tid, eid);
            // 拼接数据库文件路径
            string progDatabaseFile = Path.Combine(dataDirectory, progDatabaseFileName);
            // 拼接数据库连接字符串
            string progConnectionString = "Data Source=" + progDatabaseFile + ";Version=3;DefaultTimeout=30;";

            // Dictionary.Add throws ArgumentException when the key already exists, for example
            // after getDbLockProg has created the entry or when this method runs twice for the
            // same pair. This line is outside any try block, so that exception reaches the caller.
            dbLockProgDic.Add(progDatabaseFileName, new object());

            // 判断进度数据库文件是否存在
            if (!File.Exists(progDatabaseFile))
            {
                // 如果不存在，则创建数据库文件
                SQLiteConnection.CreateFile(progDatabaseFile);
                // 创建数据库连接
                using (SQLiteConnection progConnection = new SQLiteConnection(progConnectionString))
                {
                    // Each execution gets its own file named after the task and execution ids, for
                    // example tid 5 and eid 12 give prog_5_12.db in the data folder. Progress rows
                    // of different executions therefore never share a table and can be dropped by
                    // deleting one file.
                    try
                    {
                        // 打开连接
                        progConnection.Open();
                        // 创建表
                        string createTableQuery = @"
                            CREATE TABLE IF NOT EXISTS prog (
                                id INTEGER PRIMARY KEY AUTOINCREMENT,
                                eid INTEGER,
                                type INTEGER,
                                name TEXT,
                                fullname TEXT,
                                status INTEGER,
                                value int,
                                size INTEGER,
                                tans INTEGER,
                                start_time TEXT,
                                finish_time TEXT,
                                create_time TEXT
                            )";
                        using (SQLiteCommand command = new SQLiteCommand(createTableQuery, progConnection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        // Table-creation errors are only logged, and the file created above stays
                        // on disk.
                        logger.Error(e, "InitializeProgressDatabase failed");
                    }
                    finally
                    {
                        // 关闭连接
                        progConnection.Close();
                    }
                }
            }
        }

        // 在数据库中插入任务
        public static void InsertTask(BackupStorageTask task)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 设置任务的创建时间
                task.CreateTime = DateTime.Now;
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Inserts every column, counters and create_time included, then reads
                    // last_insert_rowid on the same connection so that the id belongs to this
                    // insert. That id is written back into task.Id, which the update and delete
                    // methods use to find the row. On failure the error is logged, task.Id keeps
                    // its previous value and nothing is thrown, although CreateTime has already
                    // been overwritten.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string insertQuery = @"
                        INSERT INTO task (
                            sid,
                            pre_exec,
                            server_path,
                            every_minutes,
                            weekly,
                            immediately,
                            immediately_code,
                            unfinished_handling,
                            server_ip,
                            server_port,
                            data_port_start,
                            data_port_end,
                            trans_password,
                            thread_count,
                            client_path,
                            keep_count,
                            status,
                            mode,
                            running_count,
                            failed_count,
                            success_count,
                            avg_speed,
                            create_time
                        ) VALUES (
                            @sid,
                            @preExec,
                            @serverPath,
                            @everyMinutes,
                            @weekly,
                            @immediately,
                            @immediatelyCode,
                            @unfinishedHandling,
                            @serverIp,
                            @serverPort,
                            @dataPortStart,
                            @dataPortEnd,
                            @transPassword,
                            @threadCount,
                            @clientPath,
                            @keepCount,
                            @status,
                            @mode,
                            @runningCount,
                            @failedCount,
                            @successCount,
                            @avgSpeed,
                            @createTime
                        )";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(insertQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@sid", task.Sid);
                            // Parameters are bound by name, so their order here need not follow
                            // the column list, but each name must match a placeholder in
                            // insertQuery.
                            command.Parameters.AddWithValue("@preExec", task.PreExec);
                            command.Parameters.AddWithValue("@serverPath", task.ServerPath);
                            command.Parameters.AddWithValue("@everyMinutes", task.EveryMinutes);
                            command.Parameters.AddWithValue("@weekly", task.Weekly);
                            // Immediately is bound from the task object; dataReaderToTask treats
                            // the stored column as true only when it reads back as 1.
                            command.Parameters.AddWithValue("@immediately", task.Immediately);
                            command.Parameters.AddWithValue("@immediatelyCode", task.ImmediatelyCode);
                            command.Parameters.AddWithValue("@unfinishedHandling", task.UnfinishedHandling);
                            command.Parameters.AddWithValue("@serverIp", task.ServerIp);
                            command.Parameters.AddWithValue("@serverPort", task.ServerPort);
                            command.Parameters.AddWithValue("@dataPortStart", task.DataPortStart);
                            command.Parameters.AddWithValue("@dataPortEnd", task.DataPortEnd);
                            command.Parameters.AddWithValue("@transPassword", task.TransPassword);
                            command.Parameters.AddWithValue("@threadCount", task.ThreadCount);
                            command.Parameters.AddWithValue("@clientPath", task.ClientPath);
                            command.Parameters.AddWithValue("@keepCount", task.KeepCount);
                            // Status and Mode are bound from the task's enum values, and the
                            // reader turns them back with Enum.Parse, which accepts either a
                            // number or a member name.
                            command.Parameters.AddWithValue("@status", task.Status);
                            command.Parameters.AddWithValue("@mode", task.Mode);
                            command.Parameters.AddWithValue("@runningCount", task.RunningCount);
                            command.Parameters.AddWithValue("@failedCount", task.FailedCount);
                            command.Parameters.AddWithValue("@successCount", task.SuccessCount);
                            command.Parameters.AddWithValue("@avgSpeed", task.AvgSpeed);
                            // CreateTime was set to DateTime.Now at the top of this lock and is
                            // later read back with DateTime.Parse in dataReaderToTask.
                            command.Parameters.AddWithValue("@createTime", task.CreateTime);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                            // 查询SQL命令
                            command.CommandText = "SELECT last_insert_rowid()";
                            // 执行SQL命令
                            int id = Convert.ToInt32(command.ExecuteScalar());
                            // 设置任务的ID
                            task.Id = id;
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors are logged and swallowed; the caller can tell a failed insert
                        // only from the unchanged Id.
                        logger.Error(e, "InsertTask failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中删除指定任务
        public static void DeleteTask(BackupStorageTask task)
        {
            // Only task.Id is used to pick the row. Execution records of the task stay in the exec
            // table; DeleteExecuteByTid removes those separately.
            DeleteTask(task.Id);
        }

        // 在数据库中删除指定任务
        public static void DeleteTask(int id)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Deleting an id that has no row affects nothing and raises no error; other
                    // failures are only logged.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string deleteQuery = @"
                        DELETE FROM task
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(deleteQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", id);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "DeleteTask failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中更新指定任务
        public static void UpdateTask(BackupStorageTask backupStorageTask)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Overwrites the editable configuration columns of the row whose id is the
                    // task's Id. Status, mode, immediately_code, the three counters, avg_speed and
                    // create_time are left as stored; status, counters and speed have their own
                    // update methods, and immediately_code is written by UpdateImmediately. If no
                    // row has this Id, the UPDATE matches nothing and the method returns with no
                    // sign of it.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE task
                        SET
                            sid = @sid,
                            pre_exec = @preExec,
                            server_path = @serverPath,
                            every_minutes = @everyMinutes,
                            weekly = @weekly,
                            immediately = @immediately,
                            unfinished_handling = @unfinishedHandling,
                            server_ip = @serverIp,
                            server_port = @serverPort,
                            data_port_start = @dataPortStart,
                            data_port_end = @dataPortEnd,
                            trans_password = @transPassword,
                            thread_count = @threadCount,
                            client_path = @clientPath,
                            keep_count = @keepCount
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(updateQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", backupStorageTask.Id);
                            command.Parameters.AddWithValue("@sid", backupStorageTask.Sid);
                            command.Parameters.AddWithValue("@preExec", backupStorageTask.PreExec);
                            command.Parameters.AddWithValue("@serverPath", backupStorageTask.ServerPath);
                            command.Parameters.AddWithValue("@everyMinutes", backupStorageTask.EveryMinutes);
                            command.Parameters.AddWithValue("@weekly", backupStorageTask.Weekly);
                            command.Parameters.AddWithValue("@immediately", backupStorageTask.Immediately);
                            command.Parameters.AddWithValue("@unfinishedHandling", backupStorageTask.UnfinishedHandling);
                            command.Parameters.AddWithValue("@serverIp", backupStorageTask.ServerIp);
                            command.Parameters.AddWithValue("@serverPort", backupStorageTask.ServerPort);
                            command.Parameters.AddWithValue("@dataPortStart", backupStorageTask.DataPortStart);
                            command.Parameters.AddWithValue("@dataPortEnd", backupStorageTask.DataPortEnd);
                            command.Parameters.AddWithValue("@transPassword", backupStorageTask.TransPassword);
                            command.Parameters.AddWithValue("@threadCount", backupStorageTask.ThreadCount);
                            command.Parameters.AddWithValue("@clientPath", backupStorageTask.ClientPath);
                            // keep_count can also be written alone through UpdateTaskKeepCount,
                            // which takes the same lock.
                            command.Parameters.AddWithValue("@keepCount", backupStorageTask.KeepCount);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        // Logged and swallowed, like the other task writes.
                        logger.Error(e, "UpdateTask failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中更新指定任务
        public static void UpdateImmediately(int tid, bool immediately, string immediatelyCode)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Writes only the immediate-run flag and its code for the row whose id is tid,
                    // in one statement so the two never disagree. The bool is bound directly, and
                    // dataReaderToTask later reads the flag as true only when the column holds 1.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE task
                        SET
                            immediately = @immediately,
                            immediately_code = @immediatelyCode
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(updateQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", tid);
                            command.Parameters.AddWithValue("@immediately", immediately);
                            // UpdateTask leaves this column out, so this method is the only shown
                            // writer of immediately_code after insertion.
                            command.Parameters.AddWithValue("@immediatelyCode", immediatelyCode);

                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateImmediately failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中更新指定任务
        public static void PauseTask(BackupStorageTask task)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Persists only the status column, taking whatever value task.Status holds;
                    // the method chooses no status itself, so the caller sets it on the object
                    // first.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE task
                        SET
                            status = @status
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(updateQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", task.Id);
                            command.Parameters.AddWithValue("@status", task.Status);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        // Only logged; the in-memory status stays changed even if the row was not.
                        logger.Error(e, "PauseTask failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中更新指定任务
        public static void UpdateTaskStatus(BackupStorageTask task)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Runs the same single-column status update as PauseTask under the same lock;
                    // the two differ only in the label written to the log on failure.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE task
                        SET
                            status = @status
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(updateQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", task.Id);
                            command.Parameters.AddWithValue("@status", task.Status);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateTaskStatus failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Persists the status and the three counters, typically the values CalcTasksStatList
        /// derives in memory, so the stored row can reflect the latest calculation; avg_speed is
        /// saved separately by UpdateTaskAvgSpeed.
        /// </summary>
        public static void UpdateTaskStatCount(BackupStorageTask task)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE task
                        SET
                            status = @status,
                            running_count = @runningCount,
                            failed_count = @failedCount,
                            success_count = @successCount
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(updateQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", task.Id);
                            // Values are taken from the object as given; nothing here recounts
                            // execution records.
                            command.Parameters.AddWithValue("@status", task.Status);
                            command.Parameters.AddWithValue("@runningCount", task.RunningCount);
                            command.Parameters.AddWithValue("@failedCount", task.FailedCount);
                            command.Parameters.AddWithValue("@successCount", task.SuccessCount);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateTaskStatCount failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Saves only avg_speed, the whole-number sum of per-second rates that CalcTasksStatList
        /// computes for running records.
        /// </summary>
        public static void UpdateTaskAvgSpeed(BackupStorageTask task)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE task
                        SET
                            avg_speed = @avgSpeed
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(updateQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", task.Id);
                            command.Parameters.AddWithValue("@avgSpeed", task.AvgSpeed);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateTaskAvgSpeed failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Saves only keep_count for the row whose id is task.Id; other columns are untouched.
        /// </summary>
        public static void UpdateTaskKeepCount(BackupStorageTask task)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE task
                        SET
                            keep_count = @keepCount
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(updateQuery, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", task.Id);
                            command.Parameters.AddWithValue("@keepCount", task.KeepCount);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateTaskKeepCount failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中获取指定任务
        public static BackupStorageTask GetTask(int serverPort, string transPassword)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Finds a task by the pair of server port and transfer password. It returns
                    // the first matching row in whatever order SQLite yields, or null when none
                    // matches or a read fails. Returning from inside the reader's using block
                    // still disposes the reader, command and connection before the lock is
                    // released.
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = @"
                        SELECT *
                        FROM task
                        WHERE server_port = @serverPort
                            AND trans_password=@transPassword";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@serverPort", serverPort);
                            // Both values are bound as parameters and compared exactly, so a task
                            // on the same port with a different password is not returned.
                            command.Parameters.AddWithValue("@transPassword", transPassword);
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                if (reader.Read())
                                {
                                    // 返回备份存储数据
                                    return dataReaderToTask(reader);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A row that dataReaderToTask cannot convert also ends up here, so null
                        // means either no match or an unreadable row.
                        logger.Error(e, "GetTaskByPort failed");
                    }
                }
                // 没有数据，返回null
                return null;
            }
        }

        // 在数据库中获取指定任务
        public static BackupStorageTask GetTask(int id)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Looks up one task by primary key and yields null for an unknown id or any
                    // error.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string query = @"
                        SELECT *
                        FROM task
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", id);
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                if (reader.Read())
                                {
                                    // 返回备份存储数据
                                    return dataReaderToTask(reader);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Conversion errors from dataReaderToTask are caught here too, so a
                        // malformed row looks the same as a missing one to the caller.
                        logger.Error(e, "GetTask failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
            // Reached when no row matched or after a logged exception.
            return null;
        }

        // 在数据库中获取指定任务
        public static BackupStorageTask GetLastTask()
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Orders by id descending with LIMIT 1; with AUTOINCREMENT keys that is the
                    // most recently inserted task, and an empty table yields null.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 查询最后一次插入的任务
                        string query = @"
                        SELECT *
                        FROM task
                        ORDER BY id DESC
                        LIMIT 1";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                if (reader.Read())
                                {
                                    // 返回备份存储数据
                                    return dataReaderToTask(reader);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "GetLastTask failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
            return null;
        }

        // 从数据库中获取任务列表
        public static SQLiteDataReader GetTasks()
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // Returns a live reader instead of objects: the connection and command are not
                // disposed here, and CommandBehavior.CloseConnection closes the connection only
                // when the caller closes or disposes the reader. The lock covers only opening and
                // executing, so the rows are actually read after dbLockTask has been released.
                try
                {
                    // 创建数据库连接
                    SQLiteConnection connection = new SQLiteConnection(taskConnectionString);

                    // 打开连接
                    connection.Open();

                    // 创建SQL语句
                    string query = "SELECT * FROM task";

                    // 创建SQL命令
                    SQLiteCommand command = new SQLiteCommand(query, connection);
                    // 执行SQL命令
                    return command.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch (Exception e)
                {
                    logger.Error(e, "GetTasks failed");
                    // Unlike GetTasksList, errors are rethrown, so callers must handle them.
                    throw;
                }
            }
        }

        // 从数据库中获取任务列表
        public static IList<BackupStorageTask> GetTasksList()
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockTask)
            {
                // 创建任务列表
                IList<BackupStorageTask> backupStorageTasks = new List<BackupStorageTask>();

                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(taskConnectionString))
                {
                    // Loads every task row into objects. On any error the list still holds the
                    // rows converted before the failure, possibly none, and no exception escapes.
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = "SELECT * FROM task";

                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                while (reader.Read())
                                {
                                    // A row that fails to convert ends the loop, because the
                                    // exception leaves the while loop for the catch below.
                                    backupStorageTasks.Add(dataReaderToTask(reader));
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only logged; the partly filled list is still returned below.
                        logger.Error(e, "GetTasksList failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
                // 返回任务列表
                return backupStorageTasks;
            }
        }

        /// <summary>
        /// Loads all tasks and all executions and fills each task's counters, speed and status in
        /// memory; nothing is written back to the database.
        /// </summary>
        public static IList<BackupStorageTask> GetTasksStatList()
        {
            // Tasks are read under dbLockTask and executions afterwards under dbLockExec, so the
            // two snapshots are taken at slightly different moments.
            IList<BackupStorageTask> backupStorageTasks = GetTasksList();
            // The overload's return value is ignored because it changes and returns this same
            // list.
            GetTasksStatList(backupStorageTasks);
            return backupStorageTasks;
        }

        /// <summary>
        /// Takes a task list supplied by the caller and computes against a fresh read of every
        /// execution record.
        /// </summary>
        public static IList<BackupStorageTask> GetTasksStatList(IList<BackupStorageTask> backupStorageTasks)
        {
            // If reading executions fails, GetExecutesList returns an empty or partial list, and
            // records it missed contribute nothing to any count.
            IList<BackupStorageExecutes> backupStorageExecutes = GetExecutesList();
            return CalcTasksStatList(backupStorageTasks, backupStorageExecutes);
        }

        /// <summary>
        /// For each task, counts that task's execution records by status and recomputes AvgSpeed
        /// and Status. The given objects are changed in place and the same list is returned.
        /// </summary>
        public static IList<BackupStorageTask> CalcTasksStatList(IList<BackupStorageTask> backupStorageTasks, IList<BackupStorageExecutes> backupStorageExecutes)
        {
            try
            {
                // Each task scans the whole execution list several times, so the work grows with
                // the number of tasks times the number of executions.
                foreach (BackupStorageTask task in backupStorageTasks)
                {
                    // Only records whose Tid equals this task's Id are counted; records with
                    // statuses other than Running, Failed and Finish add to none of the three
                    // counters.
                    task.RunningCount = backupStorageExecutes.Count(e => e.Tid == task.Id && e.Status == ExecuteStatusOption.Running);
                    task.FailedCount = backupStorageExecutes.Count(e => e.Tid == task.Id && e.Status == ExecuteStatusOption.Failed);
                    task.SuccessCount = backupStorageExecutes.Count(e => e.Tid == task.Id && e.Status == ExecuteStatusOption.Finish);
                    // Sums, over this task's running records, TransedSize divided by the seconds
                    // elapsed since StartTime, then truncates to int. Example: one record at 600
                    // after 60 s and another at 300 after 30 s give 10 + 10 = 20. A StartTime that
                    // DateTime.Parse rejects throws and ends the whole loop.
                    task.AvgSpeed = (int)backupStorageExecutes.Where(e => e.Tid == task.Id && e.Status == ExecuteStatusOption.Running)
                                        .Sum(e => e.TransedSize / (DateTime.Now - DateTime.Parse(e.StartTime)).TotalSeconds);
                    // A Stopped task stays Stopped whatever its records say; otherwise it becomes
                    // Running with at least one running record and Waiting with none.
                    task.Status = task.Status == BTaskStatus.Stopped ? BTaskStatus.Stopped : task.RunningCount > 0 ? BTaskStatus.Running : BTaskStatus.Waiting;
                }
            }
            catch (Exception e)
            {
                // The try encloses the loop, so after an error the tasks following the failing one
                // keep their previous values.
                logger.Error(e, "GetTasksStatList failed");
            }

            // Same list instance that was passed in.
            return backupStorageTasks;
        }
        // 从数据库中读取数据
        private static BackupStorageTask dataReaderToTask(IDataReader reader)
        {
            // 创建备份存储数据对象
            BackupStorageTask backupStorageTask = new BackupStorageTask();

            // 设置备份存储数据的属性
            backupStorageTask.Id = int.Parse(reader["id"].ToString());
            // Each value goes through ToString and then a parse, so a NULL in a numeric column
            // becomes an empty string and int.Parse throws FormatException; the calling method
            // catches it.
            backupStorageTask.Sid = int.Parse(reader["sid"].ToString());
            backupStorageTask.PreExec = reader["pre_exec"].ToString();
            backupStorageTask.ServerPath = reader["server_path"].ToString();
            backupStorageTask.EveryMinutes = reader["every_minutes"].ToString();
            backupStorageTask.Weekly = reader["weekly"].ToString();
            // The flag is true only when the column parses to exactly 1; 0 or any other number
            // reads as false.
            backupStorageTask.Immediately = int.Parse(reader["immediately"].ToString()) == 1;
            backupStorageTask.ImmediatelyCode = reader["immediately_code"].ToString();
            // Enum.Parse accepts the stored number or member name; a number that no enum member
            // defines is still accepted and cast without error, while an empty value throws
            // ArgumentException.
            backupStorageTask.UnfinishedHandling = (UnfinishedHandlingOption)Enum.Parse(typeof(UnfinishedHandlingOption), reader["unfinished_handling"].ToString());
            backupStorageTask.ServerIp = reader["server_ip"].ToString();
            backupStorageTask.ServerPort = int.Parse(reader["server_port"].ToString());
            backupStorageTask.DataPortStart = int.Parse(reader["data_port_start"].ToString());
            backupStorageTask.DataPortEnd = int.Parse(reader["data_port_end"].ToString());
            backupStorageTask.TransPassword = reader["trans_password"].ToString();
            backupStorageTask.ThreadCount = int.Parse(reader["thread_count"].ToString());
            backupStorageTask.ClientPath = reader["client_path"].ToString();
            backupStorageTask.KeepCount = int.Parse(reader["keep_count"].ToString());
            // The status read here is later replaced in memory by CalcTasksStatList unless it is
            // Stopped.
            backupStorageTask.Status = (BTaskStatus)Enum.Parse(typeof(BTaskStatus), reader["status"].ToString());
            backupStorageTask.Mode = (TransMode)Enum.Parse(typeof(TransMode), reader["mode"].ToString());
            // The stored counters are whatever UpdateTaskStatCount last saved; CalcTasksStatList
            // recomputes them from execution records.
            backupStorageTask.RunningCount = int.Parse(reader["running_count"].ToString());
            backupStorageTask.FailedCount = int.Parse(reader["failed_count"].ToString());
            backupStorageTask.SuccessCount = int.Parse(reader["success_count"].ToString());
            backupStorageTask.AvgSpeed = int.Parse(reader["avg_speed"].ToString());
            // DateTime.Parse reads the stored text using the current culture.
            backupStorageTask.CreateTime = DateTime.Parse(reader["create_time"].ToString());

            return backupStorageTask;
        }


        /////////////////////////////////////////////////////////////////////////
        // 判断执行记录是否存在
        public static bool ExistExecute(int tid, string code)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Counts execution records with this task id and code and reports whether any
                    // exist. Unlike most readers here it rethrows on error, so a failed check is
                    // never reported as false.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string CheckExistsSql = @"
                        SELECT COUNT(*)
                        FROM exec
                        WHERE tid = @tid
                        AND code = @code";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(CheckExistsSql, connection);
                        command.Parameters.AddWithValue("@tid", tid);
                        command.Parameters.AddWithValue("@code", code);
                        // 执行SQL命令
                        int count = Convert.ToInt32(command.ExecuteScalar());

                        // 关闭连接
                        connection.Close();
                        // 判断数据是否存在
                        return count > 0;
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "ExistExecute failed");
                        // Rethrown after logging; the finally block still closes the connection.
                        throw;
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中插入执行器
        public static void InsertExecute(BackupStorageExecutes backupStorageExecutes)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Inserts one execution record and writes the id from last_insert_rowid, read
                    // on this same connection, back into the object. UpdateExecuteTotalSize and
                    // UpdateExecuteStatus later use that id to find the row. Errors are logged and
                    // rethrown, so the caller learns that the record was not stored.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string insertQuery = @"
                        INSERT INTO exec (
                            sid,
                            tid,
                            type,
                            code,
                            title,
                            folder,
                            status,
                            detail,
                            total_size,
                            transed_size,
                            start_time,
                            finish_time,
                            create_time
                        ) VALUES (
                            @sid,
                            @tid,
                            @type,
                            @code,
                            @title,
                            @folder,
                            @status,
                            @detail,
                            @totalSize,
                            @transedSize,
                            @startTime,
                            @finishTime,
                            @createTime
                        )";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(insertQuery, connection);
                        // 设置SQL参数
                        command.Parameters.AddWithValue("@sid", backupStorageExecutes.Sid);
                        command.Parameters.AddWithValue("@tid", backupStorageExecutes.Tid);
                        // Type and Status are bound from enums and turned back by readerToExec
                        // through Enum.Parse.
                        command.Parameters.AddWithValue("@type", backupStorageExecutes.Type);
                        command.Parameters.AddWithValue("@code", backupStorageExecutes.Code);
                        command.Parameters.AddWithValue("@title", backupStorageExecutes.Title);
                        command.Parameters.AddWithValue("@folder", backupStorageExecutes.Folder);
                        command.Parameters.AddWithValue("@status", backupStorageExecutes.Status);
                        command.Parameters.AddWithValue("@detail", backupStorageExecutes.Detail);
                        command.Parameters.AddWithValue("@totalSize", backupStorageExecutes.TotalSize);
                        command.Parameters.AddWithValue("@transedSize", backupStorageExecutes.TransedSize);
                        // Start, finish and create times are strings on the execution object and
                        // are stored as given; CalcTasksStatList later parses StartTime with
                        // DateTime.Parse for running records.
                        command.Parameters.AddWithValue("@startTime", backupStorageExecutes.StartTime);
                        command.Parameters.AddWithValue("@finishTime", backupStorageExecutes.FinishTime);
                        command.Parameters.AddWithValue("@createTime", backupStorageExecutes.CreateTime);
                        // 执行SQL命令
                        command.ExecuteNonQuery();
                        // 查询最后一次插入的任务ID
                        command.CommandText = "SELECT last_insert_rowid()";
                        // 执行SQL命令
                        int id = Convert.ToInt32(command.ExecuteScalar());
                        // 设置任务的ID
                        backupStorageExecutes.Id = id;
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "InsertExecute failed");
                        throw;
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中删除指定执行记录
        public static void DeleteExecute(int id)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Removes one execution record by id; its progress file, if any, is removed
                    // separately by DeleteProgress.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string deleteQuery = @"
                        DELETE FROM exec
                        WHERE id = @id";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(deleteQuery, connection);
                        // 设置SQL参数
                        command.Parameters.AddWithValue("@id", id);
                        // 执行SQL命令
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // Only logged; an id with no row simply deletes nothing.
                        logger.Error(e, "DeleteExecute failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中删除指定执行记录
        public static void DeleteExecuteByTid(int tid)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Removes every execution record of one task in a single statement, as a
                    // companion to DeleteTask, which removes only the task row.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string deleteQuery = @"
                        DELETE FROM exec
                        WHERE tid = @tid";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(deleteQuery, connection);
                        // 设置SQL参数
                        command.Parameters.AddWithValue("@tid", tid);
                        // 执行SQL命令
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "DeleteExecuteByTid failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中更新指定执行记录的大小
        public static void UpdateExecuteTotalSize(BackupStorageExecutes backupStorageExecutes)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Writes start_time and total_size together for the record with this Id,
                    // leaving status and transferred size to UpdateExecuteStatus.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE exec
                        SET
                            start_time = @startTime,
                            total_size = @totalSize
                        WHERE id = @id";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(updateQuery, connection);
                        // 设置SQL参数
                        command.Parameters.AddWithValue("@id", backupStorageExecutes.Id);
                        command.Parameters.AddWithValue("@startTime", backupStorageExecutes.StartTime);
                        command.Parameters.AddWithValue("@totalSize", backupStorageExecutes.TotalSize);
                        // 执行SQL命令
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateExecuteTotalSize failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中更新指定执行记录的状态
        public static void UpdateExecuteStatus(BackupStorageExecutes backupStorageExecutes)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Writes the fields that change while an execution runs in one statement:
                    // status, detail, transferred size, start and finish time. CalcTasksStatList
                    // derives running speed from the transed_size and start_time saved here.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE exec
                        SET
                            status = @status,
                            detail = @detail,
                            transed_size = @transedSize,
                            start_time = @startTime,
                            finish_time = @finishTime
                        WHERE id = @id";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(updateQuery, connection);
                        // 设置SQL参数
                        command.Parameters.AddWithValue("@id", backupStorageExecutes.Id);
                        command.Parameters.AddWithValue("@status", backupStorageExecutes.Status);
                        command.Parameters.AddWithValue("@detail", backupStorageExecutes.Detail);
                        command.Parameters.AddWithValue("@transedSize", backupStorageExecutes.TransedSize);
                        command.Parameters.AddWithValue("@startTime", backupStorageExecutes.StartTime);
                        command.Parameters.AddWithValue("@finishTime", backupStorageExecutes.FinishTime);
                        // 执行SQL命令
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateExecuteStatus failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 判断是否有未完成的执行记录
        public static bool HasUnfinishedExecute(int tid)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Counts this task's records whose status equals ExecuteStatusOption.Running;
                    // any other status, failed included, counts as finished. Errors are rethrown
                    // instead of being reported as false.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string checkUnfinishedQuery = @"
                        SELECT COUNT(*)
                        FROM exec
                        WHERE tid = @tid
                        AND status = @status";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(checkUnfinishedQuery, connection);
                        // 设置SQL参数
                        command.Parameters.AddWithValue("@tid", tid);
                        // The enum is bound through a parameter here, while
                        // UpdateUnfinishedExecuteStatus places its integer value directly in the
                        // SQL text.
                        command.Parameters.AddWithValue("@status", ExecuteStatusOption.Running);
                        // 执行SQL命令
                        int count = Convert.ToInt32(command.ExecuteScalar());
                        // 判断是否有未完成的执行记录
                        return count > 0;
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "HasUnfinishedExecute failed");
                        throw;
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 在数据库中更新未完成执行记录的状态
        public static void UpdateUnfinishedExecuteStatus()
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Marks every execution still stored as Running, across all tasks, as Failed
                    // with a fixed detail message. The Running value is cast to int and written
                    // into the SQL text, so the match relies on status being stored as that
                    // number.
                    try
                    {
                        // 打开连接
                        connection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE exec
                        SET
                            detail = @detail,
                            status = @status
                        WHERE status = " + ((int)ExecuteStatusOption.Running).ToString();
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(updateQuery, connection);
                        // 设置SQL参数
                        command.Parameters.AddWithValue("@detail", "服务停止，任务未执行完成。");
                        // The new status is bound as a parameter, unlike the Running value in the
                        // WHERE clause.
                        command.Parameters.AddWithValue("@status", ExecuteStatusOption.Failed);
                        // 执行SQL命令
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateUnfinishedExecuteStatus failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
            }
        }

        // 从数据库中获取执行记录
        public static BackupStorageExecutes GetExecutes(int eid)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Returns the execution with this id, or null when none exists or the read
                    // fails.
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = @"
                        SELECT *
                        FROM exec
                        WHERE id = @id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@id", eid);
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                if (reader.Read())
                                {
                                    // 返回执行器
                                    return readerToExec(reader);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Conversion errors from readerToExec are caught here as well, so null
                        // also covers an unreadable row.
                        logger.Error(e, "GetExecutes failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
                // 没有数据，返回null
                return null;
            }
        }


        // 从数据库中获取执行记录列表
        public static IList<BackupStorageExecutes> GetExecutesList()
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建执行列表
                IList<BackupStorageExecutes> backupStorageExecutes = new List<BackupStorageExecutes>();
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Reads the whole exec table without ORDER BY; this full list feeds
                    // CalcTasksStatList. On error the returned list holds the rows read so far,
                    // possibly none.
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = "SELECT * FROM exec";

                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                while (reader.Read())
                                {
                                    // A row that readerToExec rejects stops the loop at that
                                    // point.
                                    backupStorageExecutes.Add(readerToExec(reader));
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "GetExecutesList failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
                // 返回执行列表
                return backupStorageExecutes;
            }
        }

        // 从数据库中获取执行记录列表
        public static IList<BackupStorageExecutes> GetExecutesList(int tid)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建执行列表
                IList<BackupStorageExecutes> backupStorageExecutes = new List<BackupStorageExecutes>();
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Only this task's records, newest id first; errors leave a partial or empty
                    // list.
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = @"
                        SELECT *
                        FROM exec
                        WHERE tid = @tid
                        ORDER BY id DESC";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@tid", tid);
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                while (reader.Read())
                                {
                                    backupStorageExecutes.Add(readerToExec(reader));
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "GetExecutesList failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
                // 返回执行列表
                return backupStorageExecutes;
            }
        }

        // 从数据库中获取执行记录列表
        public static IList<BackupStorageExecutes> GetExecutesList(int tid, DateTime lastStartTime)
        {
            // 锁住数据库，防止同时操作数据库
            lock (dbLockExec)
            {
                // 创建执行列表
                IList<BackupStorageExecutes> backupStorageExecutes = new List<BackupStorageExecutes>();
                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(execConnectionString))
                {
                    // Like the per-task list, but limited to records whose start_time compares
                    // greater than lastStartTime. start_time is a TEXT column, so the result
                    // follows SQLite's comparison between that text and the bound DateTime.
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = @"
                        SELECT *
                        FROM exec
                        WHERE tid = @tid
                        AND start_time > @lastStartTime
                        ORDER BY id DESC";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 设置SQL参数
                            command.Parameters.AddWithValue("@tid", tid);
                            command.Parameters.AddWithValue("@lastStartTime", lastStartTime);
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                while (reader.Read())
                                {
                                    backupStorageExecutes.Add(readerToExec(reader));
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "GetExecutesList failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
                // 返回执行列表
                return backupStorageExecutes;
            }
        }

        // 从数据库中读取数据
        private static BackupStorageExecutes readerToExec(IDataReader reader)
        {
            // 创建执行对象
            BackupStorageExecutes execute = new BackupStorageExecutes();
            // 设置执行对象的属性
            execute.Id = int.Parse(reader["id"].ToString());
            // Converts by column name like dataReaderToTask; numeric fields go through ToString
            // and Parse, so a NULL in sid, tid, type, status or a size column throws and ends the
            // caller's read loop.
            execute.Sid = int.Parse(reader["sid"].ToString());
            execute.Tid = int.Parse(reader["tid"].ToString());
            execute.Type = (ExecutionType)Enum.Parse(typeof(ExecutionType), reader["type"].ToString());
            execute.Code = reader["code"].ToString();
            execute.Title = reader["title"].ToString();
            execute.Folder = reader["folder"].ToString();
            // The status parsed here is what CalcTasksStatList and the lists compare against
            // Running, Failed and Finish.
            execute.Status = (ExecuteStatusOption)Enum.Parse(typeof(ExecuteStatusOption), reader["status"].ToString());
            execute.Detail = reader["detail"].ToString();
            // Sizes are parsed as long, so totals beyond the int range are kept whole.
            execute.TotalSize = long.Parse(reader["total_size"].ToString());
            execute.TransedSize = long.Parse(reader["transed_size"].ToString());
            // Times stay strings; a NULL column becomes an empty string here, which DateTime.Parse
            // in CalcTasksStatList would reject for a running record.
            execute.StartTime = reader["start_time"].ToString();
            execute.FinishTime = reader["finish_time"].ToString();
            execute.CreateTime = reader["create_time"].ToString();

            return execute;
        }

        /////////////////////////////////////////////////////////////////////////
        // 在数据库中插入执行进度
        public static void InsertProgress(int tid, int eid, IList<BackupStorageProgress> progresses)
        {
            // Adds all progress items to the execution's own file through one connection and one
            // reused command, writing each new row id back into its object so UpdateProgressStatus
            // can target it. No transaction wraps the loop: an error stops it, leaving earlier
            // items stored and later ones with their ids unchanged.
            if (!saveProgress) return;
            // 拼接数据库文件名
            string progDatabaseFileName = string.Format("prog_{0}_{1}.db", tid, eid);
            // 拼接数据库文件路径
            string progDatabaseFile = Path.Combine(dataDirectory, progDatabaseFileName);
            // 拼接数据库连接字符串
            string progConnectionString = "Data Source=" + progDatabaseFile + ";Version=3;DefaultTimeout=30;";

            // 锁住数据库，防止同时操作数据库
            lock (getDbLockProg(progDatabaseFileName))
            {
                // 创建数据库连接
                using (SQLiteConnection progConnection = new SQLiteConnection(progConnectionString))
                {
                    try
                    {
                        // 打开连接
                        progConnection.Open();
                        // 创建SQL语句
                        string insertQuery = @"
                        INSERT INTO prog (
                            eid,
                            type,
                            name,
                            fullname,
                            status,
                            value,
                            size,
                            tans,
                            start_time,
                            finish_time,
                            create_time
                        ) VALUES (
                            @eid,
                            @type,
                            @name,
                            @fullname,
                            @status,
                            @value,
                            @size,
                            @tans,
                            @startTime,
                            @finishTime,
                            @createTime
                        )";
                        // 查询最后一次插入的ID
                        string queryLastInsert = "SELECT last_insert_rowid()";

                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(progConnection))
                        {
                            // On each pass CommandText is switched back from last_insert_rowid to
                            // the insert and fresh parameters are bound, because the one command
                            // is shared by both statements.
                            foreach (var progress in progresses)
                            {
                                // 设置SQL语句
                                command.CommandText = insertQuery;
                                // 设置SQL参数
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue("@eid", progress.Eid);
                                command.Parameters.AddWithValue("@type", progress.Type);
                                command.Parameters.AddWithValue("@name", progress.Name);
                                command.Parameters.AddWithValue("@fullname", progress.FullName);
                                command.Parameters.AddWithValue("@status", progress.Status);
                                // value and tans are stored next to size; UpdateProgressStatus
                                // rewrites value and tans but never size.
                                command.Parameters.AddWithValue("@value", progress.Value);
                                command.Parameters.AddWithValue("@size", progress.Size);
                                command.Parameters.AddWithValue("@tans", progress.Tans);
                                command.Parameters.AddWithValue("@startTime", progress.StartTime);
                                command.Parameters.AddWithValue("@finishTime", progress.FinishTime);
                                command.Parameters.AddWithValue("@createTime", progress.CreateTime);
                                // 执行SQL命令
                                command.ExecuteNonQuery();
                                // last_insert_rowid is per connection, so it returns the id of the
                                // insert just run on this connection.
                                command.CommandText = queryLastInsert;
                                // 执行SQL命令
                                int id = Convert.ToInt32(command.ExecuteScalar());
                                // 设置进度ID
                                progress.Id = id;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only logged; callers cannot tell how many items received ids.
                        logger.Error(e, "InsertProgress failed");
                    }
                    finally
                    {
                        // 关闭连接
                        progConnection.Close();
                    }
                }
            }
        }

        // 在数据库中删除执行进度
        public static void DeleteProgress(int tid, int eid)
        {
            // Removes the execution's whole progress file and then its lock entry. File.Delete
            // raises no error when the file is absent, and a later progress call for the same pair
            // would recreate the lock through getDbLockProg. Errors are only logged.
            if (!saveProgress) return;
            // 删除数据库文件
            try
            {
                // 拼接数据库文件名
                string progDatabaseFileName = string.Format("prog_{0}_{1}.db", tid, eid);
                // 拼接数据库文件路径
                string progDatabaseFile = Path.Combine(dataDirectory, progDatabaseFileName);

                // 锁住数据库，防止同时操作数据库
                lock (getDbLockProg(progDatabaseFileName))
                {
                    // 删除数据库文件
                    File.Delete(progDatabaseFile);
                    // 删除数据库锁
                    dbLockProgDic.Remove(progDatabaseFileName);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "DeleteProgress failed");
            }
        }

        // 在数据库中更新执行进度状态
        public static void UpdateProgressStatus(int tid, int eid, BackupStorageProgress progress)
        {
            // Updates one prog row found by progress.Id, so the object must carry the id set by
            // InsertProgress or GetProgressList; an id of 0 matches no AUTOINCREMENT row.
            if (!saveProgress) return;
            // 拼接数据库文件名
            string progDatabaseFileName = string.Format("prog_{0}_{1}.db", tid, eid);
            // 拼接数据库文件路径
            string progDatabaseFile = Path.Combine(dataDirectory, progDatabaseFileName);
            // 拼接数据库连接字符串
            string progConnectionString = "Data Source=" + progDatabaseFile + ";Version=3;DefaultTimeout=30;";

            // 锁住数据库，防止同时操作数据库
            lock (getDbLockProg(progDatabaseFileName))
            {
                // 创建数据库连接
                using (SQLiteConnection progConnection = new SQLiteConnection(progConnectionString))
                {
                    try
                    {
                        // 打开连接
                        progConnection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE prog
                        SET
                            status = @status,
                            value = @value,
                            tans = @tans,
                            start_time = @startTime,
                            finish_time = @finishTime
                        WHERE id = @id";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(updateQuery, progConnection);
                        // 设置SQL参数
                        command.Parameters.AddWithValue("@id", progress.Id);
                        command.Parameters.AddWithValue("@status", progress.Status);
                        command.Parameters.AddWithValue("@value", progress.Value);
                        command.Parameters.AddWithValue("@tans", progress.Tans);
                        command.Parameters.AddWithValue("@startTime", progress.StartTime);
                        command.Parameters.AddWithValue("@finishTime", progress.FinishTime);
                        // 执行SQL命令
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateProgressStatus failed");
                    }
                    finally
                    {
                        // 关闭连接
                        progConnection.Close();
                    }
                }
            }
        }

        // 在数据库中更新执行进度状态
        public static void UpdateProgressStatus(int tid, int eid, IList<BackupStorageProgress> progresses)
        {
            // Applies the same update to many items with one connection and one command, rebinding
            // parameters per item. No transaction is used, so an error leaves the earlier items
            // updated and the rest unchanged; an empty list changes nothing.
            if (!saveProgress) return;
            // 拼接数据库文件名
            string progDatabaseFileName = string.Format("prog_{0}_{1}.db", tid, eid);
            // 拼接数据库文件路径
            string progDatabaseFile = Path.Combine(dataDirectory, progDatabaseFileName);
            // 拼接数据库连接字符串
            string progConnectionString = "Data Source=" + progDatabaseFile + ";Version=3;DefaultTimeout=30;";

            // 锁住数据库，防止同时操作数据库
            lock (getDbLockProg(progDatabaseFileName))
            {
                // 创建数据库连接
                using (SQLiteConnection progConnection = new SQLiteConnection(progConnectionString))
                {
                    try
                    {
                        // 打开连接
                        progConnection.Open();
                        // 创建SQL语句
                        string updateQuery = @"
                        UPDATE prog
                        SET
                            status = @status,
                            value = @value,
                            tans = @tans,
                            start_time = @startTime,
                            finish_time = @finishTime
                        WHERE id = @id";
                        // 创建SQL命令
                        SQLiteCommand command = new SQLiteCommand(updateQuery, progConnection);
                        foreach (var progress in progresses)
                        {
                            // 设置SQL参数
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("@id", progress.Id);
                            command.Parameters.AddWithValue("@status", progress.Status);
                            command.Parameters.AddWithValue("@value", progress.Value);
                            command.Parameters.AddWithValue("@tans", progress.Tans);
                            command.Parameters.AddWithValue("@startTime", progress.StartTime);
                            command.Parameters.AddWithValue("@finishTime", progress.FinishTime);
                            // 执行SQL命令
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "UpdateProgressStatus failed");
                    }
                    finally
                    {
                        // 关闭连接
                        progConnection.Close();
                    }
                }
            }
        }

        // 从数据库中获取执行进度列表
        public static IList<BackupStorageProgress> GetProgressList(int tid, int eid)
        {
            // Returns an empty list when progress saving is off; otherwise reads all rows of the
            // execution's file ordered by id, which is their insertion order.
            if (!saveProgress) return new List<BackupStorageProgress>();
            // 拼接数据库文件名
            string progDatabaseFileName = string.Format("prog_{0}_{1}.db", tid, eid);
            // 拼接数据库文件路径
            string progDatabaseFile = Path.Combine(dataDirectory, progDatabaseFileName);
            // 拼接数据库连接字符串
            string progConnectionString = "Data Source=" + progDatabaseFile + ";Version=3;DefaultTimeout=30;";

            // 锁住数据库，防止同时操作数据库
            lock (getDbLockProg(progDatabaseFileName))
            {
                // 创建进度列表
                IList<BackupStorageProgress> progresses = new List<BackupStorageProgress>();

                // 创建数据库连接
                using (SQLiteConnection connection = new SQLiteConnection(progConnectionString))
                {
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = @"
                        SELECT *
                        FROM prog
                        ORDER BY id";
                        // 创建SQL命令
                        using (SQLiteCommand command = new SQLiteCommand(query, connection))
                        {
                            // 执行SQL命令
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // 读取数据
                                while (reader.Read())
                                {
                                    // 创建进度对象
                                    BackupStorageProgress progress = new BackupStorageProgress();
                                    // 设置进度对象的属性
                                    progress.Id = int.Parse(reader["id"].ToString());
                                    progress.Eid = int.Parse(reader["eid"].ToString());
                                    // Type and Status go through Enum.Parse, which accepts a
                                    // stored number or a member name.
                                    progress.Type = (FtpItemTypeOption)Enum.Parse(typeof(FtpItemTypeOption), reader["type"].ToString());
                                    progress.Name = reader["name"].ToString();
                                    progress.FullName = reader["fullname"].ToString();
                                    progress.Status = (ProgressStatusOption)Enum.Parse(typeof(ProgressStatusOption), reader["status"].ToString());
                                    // value is parsed as int and size and tans as long, matching
                                    // the declared column types.
                                    progress.Value = int.Parse(reader["value"].ToString());
                                    progress.Size = long.Parse(reader["size"].ToString());
                                    progress.Tans = long.Parse(reader["tans"].ToString());
                                    progress.StartTime = reader["start_time"].ToString();
                                    progress.FinishTime = reader["finish_time"].ToString();
                                    progress.CreateTime = reader["create_time"].ToString();
                                    // 将进度对象添加到进度列表中
                                    progresses.Add(progress);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only logged; rows read before the error are still returned.
                        logger.Error(e, "GetProgressList failed");
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }
                // 返回进度列表
                return progresses;
            }
        }

        /// <summary>
        /// Returns the lock object for one progress file name, adding a new one on first use so
        /// that later calls for the same name lock on the same object until DeleteProgress removes
        /// the entry.
        /// </summary>
        private static object getDbLockProg(string progDatabaseFileName)
        {
            if (!dbLockProgDic.ContainsKey(progDatabaseFileName))
            {
                dbLockProgDic.Add(progDatabaseFileName, new object());
            }
            return dbLockProgDic[progDatabaseFileName];
        }

        /////////////////////////////////////////////////////////////////////////

        // 从数据库中获取日志列表
        public static IList<Log> GetLogsList(int top)
        {
            // Turns the merged rows from GetLogsTable into Log objects; exceptions from
            // GetLogsTable pass through, and a date text that DateTime.Parse rejects also throws
            // here.
            IList<Log> logs = new List<Log>();
            DataTable dataTable = GetLogsTable(top);

            // Rows keep the date-descending order that GetLogsTable produced.
            foreach (DataRow row in dataTable.Rows)
            {
                Log log = new Log();
                log.Id = int.Parse(row["id"].ToString());
                log.Date = DateTime.Parse(row["date"].ToString());
                log.Level = row["level"].ToString();
                log.Message = row["message"].ToString();
                log.Exception = row["exception"].ToString();
                logs.Add(log);
            }
            return logs;
        }

        // 从数据库中获取日志列表
        public static DataTable GetLogsTable(int top)
        {
            // Takes up to top Info-level rows from each log file, newest id first, merges them,
            // orders the combined rows by date descending and keeps the first top. Example: top =
            // 3 with three rows from each file gives six merged rows, of which the three latest by
            // date are returned. Errors in either file are logged and rethrown.
            lock (dbLockLogs)
            {
                // 创建数据表
                DataTable dataTableService = new DataTable();

                // top is formatted into the LIMIT clause as an integer. 0 returns no rows, and a
                // negative number means no limit to SQLite, though the copy loop below then copies
                // nothing.
                using (SQLiteConnection connection = new SQLiteConnection(serLogsConnectionString))
                {
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = "SELECT * FROM logs WHERE level='Info' ORDER BY id DESC LIMIT " + top.ToString();

                        // 创建SQL命令
                        SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(query, connection);

                        // 执行SQL命令
                        dataAdapter.Fill(dataTableService);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "GetLogsTable failed");
                        // Rethrown, so a failure in either log file fails the whole call and
                        // GetLogsList with it.
                        throw;
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }

                // The setting log is filled into its own table so both results can be combined
                // after both connections are closed.
                DataTable dataTableSetting = new DataTable();
                using (SQLiteConnection connection = new SQLiteConnection(setLogsConnectionString))
                {
                    try
                    {
                        // 打开连接
                        connection.Open();

                        // 创建SQL语句
                        string query = "SELECT * FROM logs WHERE level='Info' ORDER BY id DESC LIMIT " + top.ToString();

                        // 创建SQL命令
                        SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(query, connection);

                        // 执行SQL命令
                        dataAdapter.Fill(dataTableSetting);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "GetLogsTable failed");
                        throw;
                    }
                    finally
                    {
                        // 关闭连接
                        connection.Close();
                    }
                }

                // Merge adds the setting rows into the service table; ids come from two separate
                // files and can repeat.
                dataTableService.Merge(dataTableSetting);
                // The default view gets the same sort, but the copy loop below reads from the
                // separate dataView.
                dataTableService.DefaultView.Sort = "date DESC";
                DataView dataView = new DataView(dataTableService);
                dataView.Sort = "date DESC";

                // Clone copies only the columns, giving an empty table with the same schema to
                // receive at most top rows.
                DataTable dataTable = dataTableService.Clone();
                int importCount = 0;
                foreach (DataRowView dataRowView in dataView)
                {
                    // Stops once top rows have been copied; with top at 0 or below nothing is
                    // copied.
                    if (importCount >= top)
                    {
                        break;
                    }
                    // ImportRow copies the row's values into the new table and leaves the merged
                    // table unchanged.
                    dataTable.ImportRow(dataRowView.Row);
                    importCount++;
                }

                // Holds at most top rows in date-descending order, drawn from both log files.
                return dataTable;
            }
        }
    }
}
