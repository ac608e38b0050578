using System.Diagnostics;
using System.IO;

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
