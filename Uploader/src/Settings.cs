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

        public static void ClearAllPropertyValues()
        {
            profPath = "";
            serverIP = "";
            serverPort = "";
            releaseDir = "";
        }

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

        private static string Encode(string strForEncode)
        {
            int num2;
            int Yu;
            int num4;
            int num5;
            int i;
            StringBuilder sb = new StringBuilder();
            num5 = strForEncode.Length;
            Yu = 0;
            num4 = 0;
            for (i = 0; i < num5; i++)
            {
                num2 = Strings.AscW(strForEncode.Substring(i, 1));
                num4 = ((num2 * 13) % 256) + Yu;
                sb.Append(Strings.ChrW(num4));
                Yu = (num2 * 13) / 256;
            }
            sb.Append(Strings.ChrW(Yu));
            strForEncode = sb.ToString();
            num5 = strForEncode.Length;
            Yu = 0;
            num4 = 0;
            sb = new StringBuilder();
            for (i = 0; i < num5; i++)
            {
                num2 = Strings.AscW(strForEncode.Substring(i, 1));
                num4 = ((num2 / 16) + 0x40);
                sb.Append(Strings.ChrW(num4));
                num4 = ((num2 % 16) + 0x40);
                sb.Append(Strings.ChrW(num4));
            }
            return sb.ToString();
        }

        private static string Decode(string strForDecode)
        {
            int num2;
            int Yu;
            int num4;
            int num5;
            int i;
            StringBuilder sb = new StringBuilder();
            num5 = strForDecode.Length;
            Yu = 0;
            num4 = 0;
            for (i = 0; i < num5; i += 2)
            {
                num2 = Strings.AscW(strForDecode.Substring(i, 1));
                num4 = ((num2 - 0x40) * 16);
                num4 = (num4 + Strings.AscW(strForDecode.Substring(i + 1, 1))) - 0x40;
                sb.Append(Strings.ChrW(num4));
            }
            strForDecode = sb.ToString();
            num5 = strForDecode.Length;
            Yu = 0;
            num4 = 0;
            sb = new StringBuilder();
            Yu = Strings.AscW(strForDecode.Substring(num5 - 1, 1));
            for (int k = num5 - 2; k >= 0; k--)
            {
                num4 = (Yu * 0x100) + Strings.AscW(strForDecode.Substring(k, 1));
                Yu = num4 % 13;
                sb.Insert(0, Strings.ChrW(Math.Abs((int)(num4 / 13))));
            }
            return sb.ToString();
        }
    }

}
