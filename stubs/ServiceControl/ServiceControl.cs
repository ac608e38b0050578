// Stand-in for the Windows service control manager, which Mono lacks: its ServiceController throws
// NotImplementedException and its installers do nothing. Only the members that Watcher's Util calls.
// An install records each ServiceInstaller's ServiceName of the assembly's [RunInstaller(true)]
// installers as a file in services/ beside this library, holding the assembly's path. Start hands
// that exe to Debian's mono-service with a lock file there; Stop sends SIGTERM to the pid in it.
extern alias fx;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace System.ServiceProcess
{
    /// <summary>
    /// Only two of .NET's seven states exist here; their numbers match .NET's.
    /// </summary>
    public enum ServiceControllerStatus { Stopped = 1, Running = 4 }

    public class ServiceController
    {
        internal static readonly string Folder = Path.Combine(Path.GetDirectoryName(typeof(ServiceController).Assembly.Location), "services");

        private readonly string name;

        public ServiceController(string name)
        {
            this.name = name;
        }

        private string LockFile { get { return Path.Combine(Folder, name + ".lock"); } }

        public ServiceControllerStatus Status
        {
            get
            {
                ExePath();
                // This reports Running whenever the lock file exists, even after its process has
                // died; .NET asks the service control manager instead.
                return File.Exists(LockFile) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public void Start()
        {
            string exe = ExePath();
            Run("mono-service", string.Format("-l:{0} -d:{1} {2}", LockFile, Path.GetDirectoryName(exe), exe));
        }

        public void Stop()
        {
            ExePath();
            // With no lock file this throws FileNotFoundException, whereas .NET throws
            // InvalidOperationException for a stopped service.
            Run("kill", File.ReadAllText(LockFile).Trim());
        }

        private string ExePath()
        {
            string record = Path.Combine(Folder, name);
            if (!File.Exists(record))
                throw new InvalidOperationException(string.Format("Service {0} was not found on computer '.'.", name));
            return File.ReadAllText(record);
        }

        private static void Run(string program, string arguments)
        {
            Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }).WaitForExit();
        }
    }
}

namespace System.Configuration.Install
{
    using System.ServiceProcess;

    public class Installer
    {
        private readonly List<Installer> installers = new List<Installer>();

        public List<Installer> Installers { get { return installers; } }

        public virtual void Install(IDictionary stateSaver)
        {
            foreach (Installer installer in installers) installer.Install(stateSaver);
        }

        public virtual void Uninstall(IDictionary savedState)
        {
            foreach (Installer installer in installers) installer.Uninstall(savedState);
        }
    }

    /// <summary>
    /// There is no rollback here: a failing child leaves the earlier ones installed, unlike .NET's
    /// TransactedInstaller.
    /// </summary>
    public class TransactedInstaller : Installer
    {
    }

    public class AssemblyInstaller : Installer
    {
        private readonly string path;

        /// <summary>
        /// commandLine is ignored here, unlike in .NET's AssemblyInstaller, which parses it.
        /// </summary>
        public AssemblyInstaller(string path, string[] commandLine)
        {
            this.path = path;
        }

        public override void Install(IDictionary stateSaver)
        {
            Directory.CreateDirectory(ServiceController.Folder);
            foreach (string name in ServiceNames()) File.WriteAllText(Path.Combine(ServiceController.Folder, name), path);
        }

        public override void Uninstall(IDictionary savedState)
        {
            foreach (string name in ServiceNames()) File.Delete(Path.Combine(ServiceController.Folder, name));
        }

        /// <summary>The ServiceNames of the ServiceInstallers in the assembly's [RunInstaller(true)] installers.</summary>
        private IEnumerable<string> ServiceNames()
        {
            return Assembly.LoadFrom(path).GetTypes()
                .Where(t => t.GetCustomAttributes(typeof(RunInstallerAttribute), false).Cast<RunInstallerAttribute>().Any(a => a.RunInstaller))
                .SelectMany(t => All((fx::System.Configuration.Install.Installer)Activator.CreateInstance(t)))
                .OfType<fx::System.ServiceProcess.ServiceInstaller>()
                .Select(s => s.ServiceName);
        }

        private static IEnumerable<fx::System.Configuration.Install.Installer> All(fx::System.Configuration.Install.Installer installer)
        {
            return new[] { installer }.Concat(installer.Installers.Cast<fx::System.Configuration.Install.Installer>().SelectMany(All));
        }
    }
}
