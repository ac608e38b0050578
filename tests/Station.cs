using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Tests
{
    /// <summary>A copy of the build folder's files in a folder of its own, and the programs run from it.</summary>
    class Station
    {
        public static readonly string BuildDir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Station).Assembly.Location), ".."));
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public Station()
        {
            Directory.CreateDirectory(Dir);
            foreach (var file in Directory.GetFiles(BuildDir))
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
        }

        public string Released { get { return Path.Combine(Dir, "Released"); } }

        public string Log
        {
            get
            {
                string logDir = Path.Combine(Dir, "UploadLog");
                return Directory.Exists(logDir) ? string.Concat(Directory.GetFiles(logDir).OrderBy(f => f).Select(File.ReadAllText)) : "";
            }
        }

        /// <summary>Writes a batch: its .hdr (with END=OK when finished) and its folder with each image.</summary>
        public void Batch(string name, bool finished, params string[] images)
        {
            Directory.CreateDirectory(Path.Combine(Released, name));
            string hdr = string.Format("[File]\nFileDir={0}\nFileCount={1}\n", name, images.Length);
            for (int i = 0; i < images.Length; i++)
            {
                hdr += string.Format("File{0}={1}\n", i + 1, images[i]);
                var bytes = new byte[1000 * (i + 1)];
                new Random().NextBytes(bytes);
                File.WriteAllBytes(Path.Combine(Released, name, images[i]), bytes);
            }
            File.WriteAllText(Path.Combine(Released, name + ".hdr"), hdr + (finished ? "[END]\nEND=OK\n" : ""));
        }

        /// <summary>Starts the upload server stand-in on the profile's port, storing into the folder.</summary>
        public Process StartServer(string folder)
        {
            var server = Process.Start(new ProcessStartInfo("mono", string.Format("UploadServer.exe 18080 \"{0}\"", folder))
            {
                WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardOutput = true,
            });
            server.StandardOutput.ReadLine();
            return server;
        }

        public void StartUploader()
        {
            Run("mono-service", string.Format("-l:{0}/lock -d:{0} {0}/Uploader.exe", Dir));
        }

        public void StopUploader()
        {
            Run("kill", File.ReadAllText(Path.Combine(Dir, "lock")).Trim());
            Assert(() => Log.Contains("Uploader service stopped."), 10);
        }

        /// <summary>Waits until the condition holds, at most the given seconds.</summary>
        public static void Assert(Func<bool> condition, int seconds)
        {
            var deadline = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Xunit.Assert.True(DateTime.Now < deadline, "timed out");
                Thread.Sleep(200);
            }
        }

        /// <summary>Runs a program of the folder (an exe under mono) and returns what it printed.</summary>
        public string Run(string program, string args, string input = "")
        {
            var info = new ProcessStartInfo(program, args)
            {
                WorkingDirectory = Dir, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true,
            };
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
