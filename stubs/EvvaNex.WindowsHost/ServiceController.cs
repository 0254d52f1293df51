// Stand-in for System.ServiceProcess.ServiceController (Mono throws NotImplementedException for it off
// Windows); only the members ServiceHelper uses. There is no service control manager here, so no service
// is installed: GetServices is empty and every call on a named service throws InvalidOperationException,
// as Windows does for a missing service.
using System;
using System.ServiceProcess;

namespace EvvaNex.Common
{
    public class ServiceController : IDisposable
    {
        private readonly string name;

        public ServiceController(string name)
        {
            this.name = name;
        }

        public string ServiceName => throw NotFound();

        public ServiceControllerStatus Status => throw NotFound();

        public static ServiceController[] GetServices() => new ServiceController[0];

        public void Start() => throw NotFound();

        public void Stop() => throw NotFound();

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout) => throw NotFound();

        public void Dispose()
        {
        }

        private InvalidOperationException NotFound() => new InvalidOperationException($"Service {name} was not found on computer '.'.");
    }
}
