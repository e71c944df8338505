// Stand-in for the Windows service manager as StartService2 sees it: Mono's ServiceController throws
// NotImplementedException on Linux. Each service is a file in the folder named by the environment
// variable SERVICES_DIR: the file's name is the service name, its first line the display name and its
// second line the status (Running, Stopped, ...).
using System.IO;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController : IDisposable
    {
        readonly string _file;

        public ServiceController(string name)
        {
            _file = Path.Combine(Environment.GetEnvironmentVariable("SERVICES_DIR") ?? ".", name);
        }

        public string DisplayName
        {
            get { return Read()[0]; }
        }

        public ServiceControllerStatus Status
        {
            get { return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), Read()[1].Trim()); }
        }

        /// <summary>
        /// Records a stopped service as Running; a service that is not stopped cannot be started.
        /// </summary>
        public void Start()
        {
            string[] lines = Read();
            if (Status != ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException(string.Format("Cannot start service {0} on computer '.'.", Path.GetFileName(_file)));
            }
            File.WriteAllLines(_file, new[] { lines[0], ServiceControllerStatus.Running.ToString() });
        }

        /// <summary>
        /// A service file holds no handle, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        string[] Read()
        {
            if (!File.Exists(_file))
            {
                throw new InvalidOperationException(string.Format("Service {0} was not found on computer '.'.", Path.GetFileName(_file)));
            }
            return File.ReadAllLines(_file);
        }
    }
}
