/*
 * Installs or refreshes a Windows service for an executable beside the running program, keeps an
 * inbound firewall rule for it and starts it. InitializeService checks whether the service exists
 * and compares its registry ImagePath with the expected quoted path. When the service is new or
 * the path has changed, it runs sc.exe and netsh as child processes, then starts the service. One
 * shared instance, holding only a dispose flag, is reached through Instance, and most failures are
 * logged rather than thrown.
 */
namespace EvvaNex.Common
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.ServiceProcess;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using NLog;

    public class ServiceHelper : IDisposable
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Lazy builds the single instance on the first read of Instance, and its default mode lets
        /// only one thread run the factory. The private constructor keeps other code from making
        /// more instances.
        /// </summary>
        private static readonly Lazy<ServiceHelper> instance = new Lazy<ServiceHelper>(() => new ServiceHelper());
        private bool disposed = false;

        private ServiceHelper()
        {

        }

        public static ServiceHelper Instance => instance.Value;

        /// <summary>
        /// The bin file is resolved against the folder of the running executable: with the
        /// executable in C:\App and a binFile of svc.exe, the service path is C:\App\svc.exe. The
        /// start step runs in every branch, so a service that is unchanged but stopped is started
        /// too.
        /// </summary>
        public void InitializeService(string serviceTitle, string serviceName, string description, string binFile)
        {
            var serviceInstallerPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), binFile);
            bool isNew = !serviceIsExisted(serviceName);
            if (isNew)
            {
                createService(serviceName, description, serviceInstallerPath);
                addFirewallRule(serviceTitle, serviceInstallerPath);
            }
            else
            {
                // ServiceController accepts either the service name or its display name, and
                // ServiceName returns the registered key name that the registry lookup needs. The
                // controller is disposed at once because only that name is used.
                ServiceController serviceController = new ServiceController(serviceName);
                string oldServiceName = serviceController.ServiceName;
                serviceController.Dispose();
                string oldBinPath = getServiceBinPath(oldServiceName);//旧服务路径是否指向新的bin文件
                // On a path mismatch the old firewall rule is removed first, while the old path is
                // still known. Then the service is deleted and recreated, and a rule is added for
                // the new path. The path is stored quoted, so an unquoted stored path also counts as a
                // mismatch and is registered again quoted.
                if (oldBinPath != quoteArgument(serviceInstallerPath))
                {
                    // If the registry lookup failed, oldBinPath is null and so differs from the
                    // quoted path. The service is then rebuilt, and the rule removal runs with an
                    // empty program path.
                    removeFirewallRule(serviceTitle, oldBinPath);
                    deleteService(serviceName);
                    createService(serviceName, description, serviceInstallerPath);
                    addFirewallRule(serviceTitle, serviceInstallerPath);
                }
            }

            if (!serviceIsRunning(serviceName))
            {
                startService(serviceName);
            }
        }

        /// <summary>
        /// Wraps the value in double quotes and escapes inner quotes with a backslash, so a"b
        /// becomes "a\"b". A null value becomes a pair of empty quotes.
        /// </summary>
        private static string quoteArgument(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Quotes are stripped from both values because the netsh arguments wrap them in quotes
        /// again, and the stored ImagePath is itself quoted. Only rules matching both the title and
        /// the program are deleted. Any exception is logged and swallowed, so the caller goes on to
        /// recreate the service.
        /// </summary>
        private void removeFirewallRule(string serviceTitle, string oldBinPath)
        {
            try
            {
                string ruleName = (serviceTitle ?? string.Empty).Replace("\"", string.Empty);
                string programPath = (oldBinPath ?? string.Empty).Replace("\"", string.Empty);

                string arguments = $"advfirewall firewall delete rule name=\"{ruleName}\" program=\"{programPath}\"";

                ProcessStartInfo psi = new ProcessStartInfo("netsh", arguments)
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (Process process = Process.Start(psi))
                {
                    process.WaitForExit();
                    string output = process.StandardOutput.ReadToEnd();
                    logger.Info($"防火墙规则移除成功: {output}");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "移除防火墙规则时出错");
            }
        }
        /// <summary>
        /// Adds an inbound allow rule for the program under the service title, stripping quotes the
        /// same way as the removal does. Only an exception, such as netsh failing to start, reaches
        /// the catch; whatever netsh prints is logged as it is.
        /// </summary>
        private void addFirewallRule(string serviceTitle, string binPath)
        {
            try
            {
                string ruleName = (serviceTitle ?? string.Empty).Replace("\"", string.Empty);
                string programPath = (binPath ?? string.Empty).Replace("\"", string.Empty);

                string arguments = $"advfirewall firewall add rule name=\"{ruleName}\" dir=in action=allow program=\"{programPath}\" enable=yes";

                ProcessStartInfo psi = new ProcessStartInfo("netsh", arguments)
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (Process process = Process.Start(psi))
                {
                    process.WaitForExit();
                    string output = process.StandardOutput.ReadToEnd();
                    logger.Info($"防火墙规则添加成功: {output}");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "添加防火墙规则时出错");
                // The message box blocks until the user closes it, so InitializeService reaches
                // its start step only after that.
                MessageBox.Show("添加防火墙规则时出错，请手工以下程序添加防火墙白名单。\n" + binPath);
            }
        }

        /// <summary>
        /// IsRunning, Start and Stop pass straight to the private helpers, so a missing service or
        /// a one-minute timeout is logged there and not thrown to the caller.
        /// </summary>
        public bool IsRunning(string serviceName)
        {
            return serviceIsRunning(serviceName);
        }

        public void Start(string serviceName)
        {
            startService(serviceName);
        }

        public void Stop(string serviceName)
        {
            stopService(serviceName);
        }

        /// <summary>
        /// Reads the ImagePath value under the service's key in HKLM. It returns null, after
        /// logging, when the key or the value is absent, and InitializeService treats that as a
        /// path change.
        /// </summary>
        private string getServiceBinPath(string serviceName)
        {
            string binPath = null;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey($@"SYSTEM\CurrentControlSet\Services\{serviceName}"))
            {
                if (key != null)
                {
                    object imagePath = key.GetValue("ImagePath");
                    if (imagePath != null)
                    {
                        binPath = imagePath.ToString();
                    }
                    else
                    {
                        logger.Error($"未能找到服务 {serviceName} 的 binPath。");
                    }
                }
                else
                {
                    logger.Error($"未能打开服务 {serviceName} 的注册表项。");
                }
            }
            return binPath;
        }
        private bool serviceIsExisted(string serviceName)
        {
            // Every installed service is listed and the name is matched case-insensitively, so a
            // name that differs only in case counts as existing.
            var services = ServiceController.GetServices();
            return services.Any(service => service.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Runs sc.exe create and, only when that exits with 0, reuses the same Process with new
        /// arguments to set the description. A non-zero exit or an exception is logged, not thrown,
        /// so InitializeService still adds the firewall rule and tries to start the service.
        /// </summary>
        private void createService(string serviceName, string description, string binFile)
        {
            try
            {
                using (Process process = new Process())
                {
                    // For a binFile of C:\App\svc.exe, the inner quoting gives "C:\App\svc.exe"
                    // and the outer gives "\"C:\App\svc.exe\"".
                    process.StartInfo.FileName = "sc.exe";
                    // sc.exe requires the space after "binPath=" and "start="; without it the
                    // option is not parsed. The service is created to start automatically. The path is
                    // quoted twice so that sc.exe stores it with its quotes.
                    process.StartInfo.Arguments = $"create {quoteArgument(serviceName)} binPath= {quoteArgument(quoteArgument(binFile))} start= auto";
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();

                    string output = process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();

                    if (process.ExitCode != 0)
                    {
                        logger.Error($"无法创建服务 {serviceName}。错误信息: {error}");
                    }
                    else
                    {
                        process.StartInfo.Arguments = $"description {quoteArgument(serviceName)} {quoteArgument(description)}";
                        process.Start();
                        process.WaitForExit();

                        if (process.ExitCode != 0)
                        {
                            logger.Error($"无法设置服务 {serviceName} 的描述。错误信息: {error}");
                        }
                        else
                        {
                            logger.Info($"服务 {serviceName} 创建成功。输出信息: {output}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"无法创建服务 {serviceName}。");
            }
        }

        /// <summary>
        /// Stops the service, waiting up to one minute, before running sc.exe delete. A missing
        /// service or a stop timeout is logged, and the delete is still attempted; the exit code of
        /// sc.exe is not read.
        /// </summary>
        private void deleteService(string serviceName)
        {
            using (ServiceController serviceController = new ServiceController(serviceName))
            {
                try
                {
                    if (serviceController.Status != ServiceControllerStatus.Stopped)
                    {
                        serviceController.Stop();
                        serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
                    }
                }
                catch (InvalidOperationException ex)
                {
                    logger.Error<InvalidOperationException>($"无法停止服务 {serviceName}。服务可能不存在。", ex);
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    logger.Error<System.ServiceProcess.TimeoutException>($"停止服务 {serviceName} 超时。", ex);
                }
            }

            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = "sc.exe";
                    process.StartInfo.Arguments = $"delete {quoteArgument(serviceName)}";
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"无法删除服务 {serviceName}。");
            }
        }

        /// <summary>
        /// Only Running counts as running. StartPending returns false, and so does a service that
        /// does not exist, because the InvalidOperationException is caught here.
        /// </summary>
        private bool serviceIsRunning(string serviceName)
        {
            using (ServiceController serviceController = new ServiceController(serviceName))
            {
                try
                {
                    return serviceController.Status == ServiceControllerStatus.Running;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Start is called only when the service is neither Running nor StartPending, followed by a
        /// wait of up to one minute for Running. A service already in StartPending gets no wait, so
        /// it may still be starting when this returns.
        /// </summary>
        private void startService(string serviceName)
        {
            using (ServiceController serviceController = new ServiceController(serviceName))
            {
                try
                {
                    if (serviceController.Status != ServiceControllerStatus.Running && serviceController.Status != ServiceControllerStatus.StartPending)
                    {
                        serviceController.Start();
                        serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(1));
                    }
                }
                catch (InvalidOperationException ex)
                {
                    logger.Error<InvalidOperationException>($"无法启动服务 {serviceName}。服务可能不存在。", ex);
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    logger.Error<System.ServiceProcess.TimeoutException>($"启动服务 {serviceName} 超时。", ex);
                }
            }
        }
        /// <summary>
        /// Stop is sent only when the service is outside Stopped and StopPending, followed by a
        /// one-minute wait for Stopped.
        /// </summary>
        private void stopService(string serviceName)
        {
            using (ServiceController serviceController = new ServiceController(serviceName))
            {
                try
                {
                    if (serviceController.Status != ServiceControllerStatus.Stopped && serviceController.Status != ServiceControllerStatus.StopPending)
                    {
                        serviceController.Stop();
                        serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
                    }
                }
                catch (InvalidOperationException ex)
                {
                    logger.Error<InvalidOperationException>($"无法停止服务 {serviceName}。服务可能不存在。", ex);
                }
                catch (System.ServiceProcess.TimeoutException ex)
                {
                    logger.Error<System.ServiceProcess.TimeoutException>($"停止服务 {serviceName} 超时。", ex);
                }
            }
        }
        /// <summary>
        /// Disposing only sets the flag; no method checks it, and Instance keeps returning the same
        /// object afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // 释放托管资源
                }
                disposed = true;
            }
        }

    }
}
