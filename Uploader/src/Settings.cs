/*
 * Reads configuration from INI files through the Win32 GetPrivateProfileString call. config.ini
 * beside the executable names the current profile file, which is resolved relative to the
 * executable folder. Server host and port come from that profile and are decoded; the release
 * directory is read as stored. Each value is cached in a static field until ClearAllPropertyValues
 * empties the cache.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualBasic;

namespace Uploader
{
    internal class Settings
    {
        [DllImport("Kernel32.dll")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// An empty string marks every cached field as not yet loaded.
        /// </summary>
        private static string profPath = "";

        private static string serverIP = "";
        private static string serverPort = "";
        private static string releaseDir = "";

        private static string profilePath
        {
            get
            {
                if (string.IsNullOrEmpty(profPath))
                {
                    StringBuilder sb = new StringBuilder(255);
                    string appDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    string fileName = Path.Combine(appDir, "config.ini");
                    // A missing key yields the default "ERR", so the profile path then becomes a
                    // file named ERR in the application folder.
                    GetPrivateProfileString("ScanStation", "Current Profile", "ERR", sb, 255, fileName);
                    profPath = Path.Combine(appDir, sb.ToString());
                }
                return profPath;
            }
        }

        public static string ServerIP
        {
            get
            {
                // Because emptiness means not loaded, a key that is present but empty is reread
                // from disk on every access.
                if (string.IsNullOrEmpty(serverIP))
                {
                    serverIP = DoGetProfileString("Server", "Host", true);
                }
                return serverIP;
            }
        }

        public static string ServerPort
        {
            get
            {
                if (string.IsNullOrEmpty(serverPort))
                {
                    serverPort = DoGetProfileString("Server", "Port", true);
                }
                return serverPort;
            }
        }

        public static string ReleaseDir
        {
            get
            {
                if (string.IsNullOrEmpty(releaseDir))
                {
                    releaseDir = DoGetProfileString("Auditing Dir", "Released Dir", false);
                }
                return releaseDir;
            }
        }

        /// <summary>
        /// Called from OnStart so a service restart picks up edited INI files; the profile path is
        /// reset too, so the profile is looked up again.
        /// </summary>
        public static void ClearAllPropertyValues()
        {
            profPath = "";
            serverIP = "";
            serverPort = "";
            releaseDir = "";
        }

        /// <summary>
        /// Used for the .hdr index files. Values longer than the 255-character buffer are
        /// truncated, and a missing key returns "ERR".
        /// </summary>
        public static string GetIndexFileString(string section, string key, string filePath)
        {
            StringBuilder sb = new StringBuilder(255);
            GetPrivateProfileString(section, key, "ERR", sb, 255, filePath);
            return sb.ToString();
        }

        private static string DoGetProfileString(string section, string key, bool needDecode)
        {
            StringBuilder sb = new StringBuilder(255);
            GetPrivateProfileString(section, key, "ERR", sb, 255, profilePath);
            if (needDecode)
            {
                return Decode(sb.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Two stages. First, each character code is multiplied by 13; the low byte plus the carry
        /// from the previous character is emitted, and the high part is carried forward. A final
        /// character holds the last carry. Second, each resulting code is split into two
        /// characters, 0x40 plus its high nibble and 0x40 plus its low nibble. Example: "A" gives
        /// 65*13=845, so the first stage emits 77 and carries 3, producing [77,3]. The second stage
        /// yields "DM@C".
        /// </summary>
        private static string Encode(string strForEncode)
        {
            int charCode;
            int carry;
            int code;
            int length;
            int i;
            StringBuilder sb = new StringBuilder();
            length = strForEncode.Length;
            carry = 0;
            code = 0;
            for (i = 0; i < length; i++)
            {
                charCode = Strings.AscW(strForEncode.Substring(i, 1));
                code = ((charCode * 13) % 256) + carry;
                sb.Append(Strings.ChrW(code));
                carry = (charCode * 13) / 256;
            }
            sb.Append(Strings.ChrW(carry));
            strForEncode = sb.ToString();
            length = strForEncode.Length;
            carry = 0;
            code = 0;
            sb = new StringBuilder();
            for (i = 0; i < length; i++)
            {
                charCode = Strings.AscW(strForEncode.Substring(i, 1));
                // The split assumes every first-stage code is below 256; larger values would give
                // a high nibble past 0x4F.
                code = ((charCode / 16) + 0x40);
                sb.Append(Strings.ChrW(code));
                code = ((charCode % 16) + 0x40);
                sb.Append(Strings.ChrW(code));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Inverts Encode. Character pairs are rebuilt into codes, then a long division by 13 runs
        /// from the last character backwards. Tracing "DM@C": the pairs give 77 and 3. The carry
        /// starts at 3, so 3*256+77=845, and 845/13=65 gives "A" with remainder 0.
        /// </summary>
        private static string Decode(string strForDecode)
        {
            int charCode;
            int carry;
            int code;
            int length;
            int i;
            StringBuilder sb = new StringBuilder();
            length = strForDecode.Length;
            carry = 0;
            code = 0;
            // Steps by two and reads i+1, so an odd-length input throws at its last pair.
            for (i = 0; i < length; i += 2)
            {
                charCode = Strings.AscW(strForDecode.Substring(i, 1));
                code = ((charCode - 0x40) * 16);
                code = (code + Strings.AscW(strForDecode.Substring(i + 1, 1))) - 0x40;
                sb.Append(Strings.ChrW(code));
            }
            strForDecode = sb.ToString();
            length = strForDecode.Length;
            carry = 0;
            code = 0;
            sb = new StringBuilder();
            // The last intermediate character is the final carry written by Encode; it seeds the
            // division rather than being output. An empty input makes length-1 negative and throws
            // here.
            carry = Strings.AscW(strForDecode.Substring(length - 1, 1));
            for (int k = length - 2; k >= 0; k--)
            {
                code = (carry * 0x100) + Strings.AscW(strForDecode.Substring(k, 1));
                carry = code % 13;
                // Inserting at the front rebuilds the original order, since the loop walks from
                // the end.
                sb.Insert(0, Strings.ChrW(Math.Abs(code / 13)));
            }
            return sb.ToString();
        }
    }

}
