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
    }
}
