/*
 * Scans the release directory for .hdr index files, each listing image files to send through the
 * SOAP upload client. Images are deleted once uploaded. An index and its folder are removed only
 * after every listed image was either uploaded or missing from disk. InitServiceObject must run
 * before CheckAndUploadFiles, since the scan uses the client it stores.
 */
using System;
using System.Linq;
using System.IO;
using Uploader.UploadService;

namespace Uploader
{
    class Util
    {
        /// <summary>
        /// Shared static client, created once per service start and reused by every upload.
        /// </summary>
        private static UploadService.UploadService serviceObj;

        public static void InitServiceObject()
        {
            serviceObj = new UploadService.UploadService();
            // Replaces the default URL with one built from the profile's host and port.
            serviceObj.Url = string.Format("http://{0}:{1}/ImageWebApp/UploadService.asmx", Settings.ServerIP, Settings.ServerPort);
            // This header object goes out with every myUploadSmallFile call, because that method
            // is marked to send MyHeaderValue as a SOAP header.
            serviceObj.MyHeaderValue = new MyHeader();
            serviceObj.MyHeaderValue.MyCompany = @"IXVENOR";
            serviceObj.MyHeaderValue.MyUserId = @"ixvenor";
            serviceObj.MyHeaderValue.MyPasswd = @"<password>";
        }

        public static void CheckAndUploadFiles()
        {
            string[] files = Directory.GetFiles(Settings.ReleaseDir, "*.hdr");
            string fileEnd = "";
            string fileDir = "";
            string strFileCount = "";
            string imageFileName = "";
            string imagePath = "";
            int fileCount = 0;
            int foundFileCount = 0;
            int missedFileCount = 0;
            FileInfo fi = null;
            
            foreach (string fileName in files)
            {
                fileEnd = Settings.GetIndexFileString("END", "END", fileName);
                // An index counts as complete only when its END key reads exactly "OK"; until then
                // it is skipped and rechecked on the next tick.
                if (fileEnd != "OK") continue;  //.hdr文件不完整
                foundFileCount = 0;
                missedFileCount = 0;
                fileDir = Settings.GetIndexFileString("File", "FileDir", fileName);
                // FileDir is taken as relative to the release directory.
                fileDir = Path.Combine(Settings.ReleaseDir, fileDir);
                strFileCount = Settings.GetIndexFileString("File", "FileCount", fileName);
                // An unparseable or missing count becomes 0. Then 0 == 0 + 0 below, so the index
                // and its folder are deleted without any upload.
                if (!int.TryParse(strFileCount, out fileCount)) fileCount = 0;
                for (int i = 0; i < fileCount; i++)
                {
                    // Entries are read as keys File1 to FileN, one-based.
                    imageFileName = Settings.GetIndexFileString("File", string.Format("File{0}", i + 1), fileName);
                    imagePath = Path.Combine(fileDir, imageFileName);
                    Logger.Write(string.Format("[Info] Find an image file [{0}].",imagePath));
                    if (File.Exists(imagePath))
                    {
                        fi = new FileInfo(imagePath);
                        Logger.Write(string.Format("[Info] The size is [{0}].",fi.Length));

                        // A failed upload leaves the image in place and counts as neither found
                        // nor missed, which keeps the index for another try.
                        if (DoUpload(imagePath, imageFileName))
                        {
                            foundFileCount++;
                            Logger.Write("[Info] The image file has been uploaded successfully.");
                            DeleteFile(imagePath);
                        }
                    }
                    else
                    {
                        missedFileCount++;
                        Logger.Write("[Error] The image file not found in disk.");
                    }
                }
                // Example: with FileCount 3, two uploads and one missing file give 3 == 2 + 1, so
                // cleanup runs. If one upload fails, 2 != 3 and the index stays. On the retry the
                // already-deleted images count as missing, so a later pass can complete it.
                if (fileCount == foundFileCount + missedFileCount)
                {
                    DeleteFile(fileName);
                    // Directory.Delete without recursion throws if files remain; that error is
                    // only logged.
                    DeleteDirectory(fileDir);
                }
            }
        }

        /// <summary>
        /// Returns true only when the server replies with an empty string. Any other reply or any
        /// exception is logged and counts as failure.
        /// </summary>
        private static bool DoUpload(string filePath, string fileName)
        {
            try
            {
                string strRet = "";
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The whole file is loaded into memory and sent in one call.
                    Byte[] fileData = ConvertStreamToByteBuffer(fs);
                    fs.Close();

                    strRet = serviceObj.myUploadSmallFile(fileData, fileName);

                    if (strRet == "") return true;
                    else
                    {
                        Logger.Write(string.Format("[Error]Error occurs on server:{0}", strRet));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(string.Format("[Error]Error occurs when uploading:{0}", ex.Message));
            }
            return false;
        }

        private static void DeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                Logger.Write(string.Format("[Error] Fail to delete file [{0}] after uploaded. err:{1}", filePath, ex.Message));
            }
        }

        private static void DeleteDirectory(string dir)
        {
            try
            {
                Directory.Delete(dir);
                Logger.Write(string.Format("[Info] Delete emtpy folder [{0}] successfully.", dir));
            }
            catch (Exception ex)
            {
                Logger.Write(string.Format("[Error] Fail to delete empty folder [{0}] after uploaded. err:{1}", dir, ex.Message));
            }
        }

        private static byte[] ConvertStreamToByteBuffer(System.IO.Stream theStream)
        {
            int b;
            System.IO.MemoryStream tempStream = new System.IO.MemoryStream();
            // ReadByte returns -1 only at end of stream, so every byte is copied into the buffer
            // one at a time.
            while ((b = theStream.ReadByte()) != -1)
            {
                tempStream.WriteByte(((byte)b));
            }
            return tempStream.ToArray();
        }

    }
}
