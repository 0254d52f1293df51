/*
 * Runs commands against the remote transfer server over FTP, one short connection per call. Each
 * method builds an AsyncFtpClient for the given address, logs in as the fixed user "transfer" with
 * the supplied password, and connects. It then maps the business object to a command-argument type
 * with Mapster's Adapt and sends one custom command (GTSK, UTSK, ETSK, GEXC, UEST or UETS) through
 * the ExecuteCommand extension, which throws on any reply code but 200. Each method catches its
 * own failures and disconnects in finally. Calls share nothing but the logger, so they need no
 * particular order.
 */
using EvvaNex.Business;
using EvvaNex.FtpService.Arguments;
using FluentFTP;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System;
using Mapster;

namespace EvvaNex.Common
{
    public class FtpClientHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Returns null on any connection or command failure instead of throwing.
        /// </summary>
        public static async Task<BackupStorageTask> GetTask(BackupStorageTask transTask)
        {
            // Every call opens its own connection with the fixed user "transfer" and disconnects
            // in finally, even after a failure.
            using (var ftpClient = new AsyncFtpClient(transTask.ServerIp, transTask.ServerPort))
            {
                try
                {
                    ftpClient.Credentials = new NetworkCredential("transfer", transTask.TransPassword);
                    await ftpClient.Connect().ConfigureAwait(false);
                    // Unlike the other task commands, Id is not replaced with Sid afterwards, so
                    // the arguments carry whatever Adapt copies from matching property names on
                    // the task.
                    var args = transTask.Adapt<GetTaskCommandArguments>();
                    // ExecuteCommand throws when the reply code is not 200; the catch below turns
                    // that, and any connect or login failure, into a null result.
                    return await ftpClient.ExecuteCommand<GetTaskCommandArguments, BackupStorageTask>("GTSK", args).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"获取任务出错");
                    return null;
                }
                finally
                {
                    await ftpClient.Disconnect().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// The server-side id comes from Sid, not the local Id, so args.Id is overwritten after
        /// mapping.
        /// </summary>
        public static async Task<bool> UpdateTaskKeepCount(BackupStorageTask transTask)
        {
            // ip and port are copied only to build the trace message; the client itself is built
            // from the task's properties directly.
            string ip = transTask.ServerIp;
            int port = transTask.ServerPort;


            using (var ftpClient = new AsyncFtpClient(transTask.ServerIp, transTask.ServerPort))
            {
                try
                {
                    logger.Trace($"连接FTP服务器，更新任务：{ip}:{port}");
                    ftpClient.Credentials = new NetworkCredential("transfer", transTask.TransPassword);
                    await ftpClient.Connect().ConfigureAwait(false);
                    var args = transTask.Adapt<UpdateTaskCommandArguments>();
                    // Adapt copies the local Id along with the other fields, so this assignment
                    // must come after mapping or the server would receive the wrong key.
                    args.Id = transTask.Sid;
                    // The reply string is ignored; reaching this point with code 200 counts as
                    // success.
                    await ftpClient.ExecuteCommand<UpdateTaskCommandArguments, string>("UTSK", args).ConfigureAwait(false);
                    logger.Trace($"更新任务成功。");
                    return true;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"更新任务出错");
                    return false;
                }
                finally
                {
                    await ftpClient.Disconnect().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Asks the server to run the task now through the ETSK command, keyed by Sid; returns
        /// false on any failure.
        /// </summary>
        public static async Task<bool> TaskImmediaExec(BackupStorageTask transTask)
        {
            string ip = transTask.ServerIp;
            int port = transTask.ServerPort;


            using (var ftpClient = new AsyncFtpClient(transTask.ServerIp, transTask.ServerPort))
            {
                try
                {
                    logger.Trace($"连接FTP服务器，更新任务：{ip}:{port}");
                    ftpClient.Credentials = new NetworkCredential("transfer", transTask.TransPassword);
                    await ftpClient.Connect().ConfigureAwait(false);
                    var args = transTask.Adapt<ImmediaExecTaskCommandArguments>();
                    args.Id = transTask.Sid;
                    // As with UTSK, only the reply code matters; the message text is thrown away.
                    await ftpClient.ExecuteCommand<ImmediaExecTaskCommandArguments, string>("ETSK", args).ConfigureAwait(false);
                    logger.Trace($"立即执行任务成功。");
                    return true;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"立即执行任务出错");
                    return false;
                }
                finally
                {
                    await ftpClient.Disconnect().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// On failure the empty list created above is returned, so callers cannot tell an error
        /// from a run with no executions.
        /// </summary>
        public static async Task<IList<BackupStorageExecutes>> GetExecutes(string ip, int port, string transPassword, int tid, DateTime lastStartTime)
        {


            // This list is what the caller gets whenever the command fails, because the catch
            // below does not replace it.
            IList<BackupStorageExecutes> executesList = new List<BackupStorageExecutes>();
            using (var ftpClient = new AsyncFtpClient(ip, port))
            {
                try
                {
                    logger.Trace($"连接FTP服务器，获取执行任务：{ip}:{port}");

                    ftpClient.Credentials = new NetworkCredential("transfer", transPassword);
                    await ftpClient.Connect().ConfigureAwait(false);

                    // Filled by hand from the plain parameters instead of through Adapt, since
                    // this method receives no task or execution object to map.
                    var args = new GetExecutesCommandArguments() { Tid = tid, LastStartTime = lastStartTime };
                    // A 200 reply whose message is JSON null replaces the empty list with null, so
                    // callers can still receive null here.
                    executesList = await ftpClient.ExecuteCommand<GetExecutesCommandArguments, IList<BackupStorageExecutes>>("GEXC", args).ConfigureAwait(false);
                    logger.Trace($"获取执行任务成功。");
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"获取执行任务出错");
                }
                finally
                {
                    await ftpClient.Disconnect().ConfigureAwait(false);
                }
            }
            return executesList;

        }

        /// <summary>
        /// Errors are logged and swallowed, so the caller gets no sign that the status update
        /// failed.
        /// </summary>
        public static async Task UpdateExecuteStatus(string ip, int port, string transPassword, BackupStorageExecutes transExec)
        {


            using (var ftpClient = new AsyncFtpClient(ip, port))
            {
                try
                {
                    logger.Trace($"连接FTP服务器，更新执行任务状态：{ip}:{port}");
                    ftpClient.Credentials = new NetworkCredential("transfer", transPassword);
                    await ftpClient.Connect().ConfigureAwait(false);
                    // Adapt copies matching fields from the execution, including its local Id,
                    // which the next line overwrites with Sid.
                    var args = transExec.Adapt<UpdateExecuteStatusCommandArguments>();
                    args.Id = transExec.Sid;
                    // The status update has no return value to check; success is shown only by the
                    // trace line that follows.
                    await ftpClient.ExecuteCommand<UpdateExecuteStatusCommandArguments, string>("UEST", args).ConfigureAwait(false);
                    logger.Trace($"更新执行任务状态成功。");
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"更新执行任务状态出错");
                }
                finally
                {
                    await ftpClient.Disconnect().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Like UpdateExecuteStatus: the total size is sent keyed by Sid, and failures are only
        /// logged.
        /// </summary>
        public static async Task UpdateExecuteTotalSize(string ip, int port, string transPassword, BackupStorageExecutes transExec)
        {


            using (var ftpClient = new AsyncFtpClient(ip, port))
            {
                try
                {
                    logger.Trace($"连接FTP服务器，更新执行任务总大小：{ip}:{port}");
                    ftpClient.Credentials = new NetworkCredential("transfer", transPassword);
                    await ftpClient.Connect().ConfigureAwait(false);
                    // Same mapping as the status update, but into the total-size argument type, so
                    // only the fields that type declares are sent.
                    var args = transExec.Adapt<UpdateExecuteTotalSizeCommandArguments>();
                    args.Id = transExec.Sid;
                    // The reply is ignored and any failure ends in the catch below, so the caller
                    // sees the same result either way.
                    await ftpClient.ExecuteCommand<UpdateExecuteTotalSizeCommandArguments, string>("UETS", args).ConfigureAwait(false);
                    logger.Trace($"更新执行任务总大小成功。");
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"更新执行任务总大小出错");
                }
                finally
                {
                    await ftpClient.Disconnect().ConfigureAwait(false);
                }
            }
        }
    }
}
