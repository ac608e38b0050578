/*
 * Appends timestamped lines to a daily text file and swallows every failure, so callers can log
 * without guarding the call. The log folder is resolved again on each write. It is "UploadLog"
 * beside the executable, created if absent, or the executable's own folder when that folder cannot
 * be made.
 */
using System;
using System.IO;

namespace Uploader
{
    internal class Logger
    {
        /// <summary>
        /// Recomputed on every access, so a folder deleted while running is recreated on the next
        /// write.
        /// </summary>
        private static string logPath
        {
            get
            {
                try
                {
                    string appDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    string dir = Path.Combine(appDir, "UploadLog");
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    return dir;
                }
                catch
                {
                    //如果存放Log文件夹不存在，且创建不了，则使用App所在目录存放log文件
                    return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                }
            }
        }

        public static void Write(string msg)
        {
            try
            {
                string fileName = GetLogFileName();
                // The prefix uses local time to the second, for example "[yyyy-MM-dd HH:mm:ss]",
                // directly followed by the message.
                string str = string.Format("[{0}]", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                // Passing true opens the file in append mode, so earlier lines of the same day are
                // kept.
                using (StreamWriter sw = new StreamWriter(Path.Combine(logPath, fileName), true))
                {
                    sw.Write(string.Format("{0}{1}{2}", str, msg, Environment.NewLine));
                    sw.Close();
                }
            }
            catch
            {
                //如果无法写文件，则忽略
            }
        }

        private static string GetLogFileName()
        {
            // The name holds only the current date, so a new log file starts after midnight.
            return string.Format("{0}_log.txt", DateTime.Now.ToString("yyyy-MM-dd"));
        }
    }
}
