/*
 * Controls the Windows service named by serviceName, and installs or uninstalls it from an
 * executable that must sit in this program's directory. Start and stop read the service's current
 * status first, so Start is issued only when the service isn't running and Stop only when it is.
 * Install and uninstall wrap an AssemblyInstaller for that executable in a TransactedInstaller,
 * which runs the installers that assembly contains.
 */
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Collections;

namespace Watcher
{
    class Util
    {
        /// <summary>
        /// The path is built from the running assembly's directory, not the current working
        /// directory.
        /// </summary>
        private static string serviceFileName =
            Path.Combine(
                Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().Location), "Uploader.exe");

        private static string serviceName = "ScanUldService";

        public static void StartService()
        {
            var service = new ServiceController(serviceName);

            if (service == null)
            {
                throw new System.InvalidOperationException(
                    "The service is not installed.");
            }

            // Any status other than Running, such as StartPending or Stopped, leads to Start.
            // Start returns without waiting for the service to reach Running.
            if (service.Status != System.ServiceProcess.ServiceControllerStatus.Running)
            {
                service.Start();
            }
        }

        public static void StopService()
        {
            var service = new ServiceController(serviceName);

            if (service == null)
            {
                throw new System.InvalidOperationException(
                    "The service is not installed.");
            }

            // Only a Running service is stopped, so one that is StartPending or Paused is left as
            // it is. Stop returns without waiting for the service to finish stopping.
            if (service.Status == System.ServiceProcess.ServiceControllerStatus.Running)
            {
                service.Stop();
            }
        }

        public static void InstallService()
        {
            string[] cmdline = { };
            TransactedInstaller ti = new TransactedInstaller();
            AssemblyInstaller ai =
                new AssemblyInstaller(serviceFileName, cmdline);
            ti.Installers.Add(ai);
            // The Hashtable collects the state the installers save during installation, and it is
            // not kept after this call.
            ti.Install(new Hashtable());
        }

        public static void UninstallService()
        {
            string[] cmdline = { };
            TransactedInstaller ti = new TransactedInstaller();
            AssemblyInstaller ai = new AssemblyInstaller(serviceFileName, cmdline);
            ti.Installers.Add(ai);
            // Uninstall gets null instead of a saved state from the install step.
            ti.Uninstall(null);
        }
    }
}
