// STAND-IN for the Windows service control manager behind System.ServiceProcess.ServiceController (see README, "stubs/").
// Mono on Linux does not implement ServiceController (GetServices throws NotImplementedException), and these machines
// have no Windows services. Part 007's SQL Server and MySQL panels list the services at load to start the database
// server's own service before connecting when it is installed; this stand-in lists none, as a Windows machine without
// those services does, so the panels go on to connect. Declared in the panels' namespace, it takes the place of
// System.ServiceProcess.ServiceController for them, with only the members they call.
using System.ServiceProcess;

namespace BRIRITOR.DataBaseTool.SubControl
{
    internal class ServiceController
    {
        public static ServiceController[] GetServices()
        {
            return new ServiceController[0];
        }

        public string DisplayName { get; private set; }

        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status { get; private set; }

        public void Continue()
        {
        }

        public void Start()
        {
        }

        public void Refresh()
        {
        }
    }
}
