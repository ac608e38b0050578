using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class UploaderTests
    {
        [Fact]
        public void OneScanUploadsFinishedBatchesAndLeavesTheRest()
        {
            var station = new Station();
            string stored = Directory.CreateDirectory(Path.Combine(station.Dir, "stored")).FullName;
            station.Batch("A", true, "a1.jpg", "a2.jpg");
            station.Batch("B", true, "b1.jpg");
            station.Batch("C", false, "c1.jpg");
            station.Batch("D", true, "d1.jpg");
            // D's header says finished but its only image is gone, so the scan logs one not-found
            // error and still removes batch D.
            File.Delete(Path.Combine(station.Released, "D", "d1.jpg"));
            // The bytes are read now because the upload removes the finished batches' files from
            // Released.
            var sent = new[] { "A/a1.jpg", "A/a2.jpg", "B/b1.jpg" }.ToDictionary(p => Path.GetFileName(p), p => File.ReadAllBytes(Path.Combine(station.Released, p)));
            var server = station.StartServer(stored);
            try
            {
                station.StartUploader();
                // The first scan runs 10 s after the start and the next one 10 s later: all is done by the first.
                Station.Assert(() => station.Log.Contains("Uploader service started.")
                    && new[] { "A", "B", "D" }.All(b => !File.Exists(Path.Combine(station.Released, b + ".hdr")) && !Directory.Exists(Path.Combine(station.Released, b))), 18);
            }
            finally
            {
                server.Kill();
                // StopUploader waits for the stop message, so the log read below is complete.
                station.StopUploader();
            }
            foreach (var image in sent)
                Assert.Equal(image.Value, File.ReadAllBytes(Path.Combine(stored, image.Key)));
            // Only the unfinished batch C is left, both its header and its folder.
            Assert.Equal(new[] { "C", "C.hdr" }, Directory.GetFileSystemEntries(station.Released).Select(Path.GetFileName).OrderBy(n => n));
            Assert.True(File.Exists(Path.Combine(station.Released, "C", "c1.jpg")));
            string log = station.Log;
            // Three uploads are counted, a1, a2 and b1; D's missing image gives the single error
            // counted next.
            Assert.Equal(3, log.Split('\n').Count(l => l.EndsWith("[Info] The image file has been uploaded successfully.")));
            Assert.Equal(1, log.Split('\n').Count(l => l.EndsWith("[Error] The image file not found in disk.")));
            Assert.Contains("[Info] Find an image file [Released/D/d1.jpg].", log);
        }

        [Theory]
        [InlineData(false, "[Error]Error occurs when uploading:")]
        [InlineData(true, "[Error]Error occurs on server:Could not find")]
        public void FailedUploadIsLoggedAndTheImageStays(bool serverRunning, string error)
        {
            var station = new Station();
            station.Batch("E", true, "e1.jpg");
            // The server's folder does not exist, so it answers with the error's message.
            var server = serverRunning ? station.StartServer(Path.Combine(station.Dir, "missing")) : null;
            try
            {
                station.StartUploader();
                // Both failure cases log a line beginning this way; which text follows is checked
                // after the stop.
                Station.Assert(() => station.Log.Contains("[Error]Error occurs"), 30);
            }
            finally
            {
                if (server != null) server.Kill();
                station.StopUploader();
            }
            Assert.Contains(error, station.Log);
            Assert.DoesNotContain("uploaded successfully", station.Log);
            // A failed upload leaves the image and the header in place.
            Assert.True(File.Exists(Path.Combine(station.Released, "E", "e1.jpg")));
            Assert.True(File.Exists(Path.Combine(station.Released, "E.hdr")));
        }
    }
}
