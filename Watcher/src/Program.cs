/*
 * Reads the first command-line argument and hands it to Util to install, uninstall, start or stop
 * a Windows service, or prints usage for "/?". Each option accepts a slash or dash prefix, and any
 * exception from an action is caught and its message printed.
 */
namespace Watcher
{
    using System;
    using System.Configuration.Install;
    using System.ServiceProcess;

    class Program
    {
        static void Main(string[] args)
        {
            // With no arguments the program exits silently, without showing the usage text.
            if (args.Length == 0) return;
            // Lowercasing lets "/I" match the same case as "/i". Only args[0] is examined, so
            // extra arguments are ignored and an unrecognized one does nothing.
            var action = args[0].ToLower();
            try
            {
                switch (action)
                {
                    case "/i":
                    case "-i":
                        Util.InstallService();
                        break;
                    case "/u":
                    case "-u":
                        Util.UninstallService();
                        break;
                    case "/s":
                    case "-s":
                        Util.StartService();
                        Console.WriteLine("Service started. Press any key to exit...");
                        // The start and stop messages stay on screen until a key is pressed.
                        Console.ReadKey(true);
                        break;
                    case "/p":
                    case "-p":
                        Util.StopService();
                        Console.WriteLine("Service stopped. Press any key to exit...");
                        Console.ReadKey(true);
                        break;
                    case "/?":
                    case "-?":
                        Console.WriteLine("-s: Start the service.");
                        Console.WriteLine("-p: Stop the service.");
                        Console.WriteLine("-i: Install the service.");
                        Console.WriteLine("-u: Unistall the service.");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from any action, including installer failures, end up here, and only the
                // message is printed, not the stack trace.
                Console.WriteLine("Error occur:");
                Console.WriteLine(ex.Message);
            }

        }
    }
}
