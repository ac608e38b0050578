using System.IO;
using Xunit;

namespace Tests
{
    public class WatcherTests
    {
        [Fact]
        public void HelpPrintsFourLinesAndNoOrUnknownSwitchPrintsNothing()
        {
            var station = new Station();
            Assert.Equal("-s: Start the service.\n-p: Stop the service.\n-i: Install the service.\n-u: Unistall the service.\n",
                station.Run("mono", "Watcher.exe /?"));
            Assert.Equal(station.Run("mono", "Watcher.exe /?"), station.Run("mono", "Watcher.exe -?"));
            Assert.Equal("", station.Run("mono", "Watcher.exe"));
            Assert.Equal("", station.Run("mono", "Watcher.exe /x"));
        }

        [Fact]
        public void InstallStartStopUninstall()
        {
            var station = new Station();
            string stored = Directory.CreateDirectory(Path.Combine(station.Dir, "stored")).FullName;
            station.Batch("B", true, "b1.jpg");
            const string notFound = "Error occur:\nService ScanUldService was not found on computer '.'.\n";
            var server = station.StartServer(stored);
            try
            {
                // Before install there is no service record, so Watcher prints the exception's
                // message after its own prefix.
                Assert.Equal(notFound, station.Run("mono", "Watcher.exe /s"));
                // The upper-case /I installs too and prints nothing on success.
                Assert.Equal("", station.Run("mono", "Watcher.exe /I"));
                Assert.Equal("Service started. Press any key to exit...\n", station.Run("mono", "Watcher.exe /s", "x"));
                Station.Assert(() => station.Log.Contains("Uploader service started.") && File.Exists(Path.Combine(stored, "b1.jpg"))
                    && !File.Exists(Path.Combine(station.Released, "B.hdr")), 30);
                Assert.Equal("Service stopped. Press any key to exit...\n", station.Run("mono", "Watcher.exe -p", "x"));
                Station.Assert(() => station.Log.Contains("Uploader service stopped."), 10);
                Assert.Equal("", station.Run("mono", "Watcher.exe /u"));
                // Uninstall deleted the record, so starting fails just as it did before install.
                Assert.Equal(notFound, station.Run("mono", "Watcher.exe /s"));
            }
            finally
            {
                server.Kill();
                // This stops the uploader if an assertion failed while it ran; the output is not
                // checked.
                station.Run("mono", "Watcher.exe /p");
            }
        }
    }
}
