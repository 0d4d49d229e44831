/*
 * Keeps the application's settings in an .ini file next to the executable, under the "Settings"
 * section. Each public property reads or writes its key through IniFileHandler on every access, so
 * nothing is cached and an external edit is seen at once. The properties are static, so the
 * singleton instance holds no state of its own.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Windows.Forms;
using Utilities;

namespace eCTDTool
{
    public class AppSettings
    {
        #region シングルトン取得

        /// <summary>
        /// Created lazily on first access to Instance.
        /// </summary>
        static AppSettings _Instance;

        public static AppSettings Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new AppSettings();
                }

                return _Instance;
            }
        }

        #endregion

        #region モジュール変数

        /// <summary>
        /// Recomputed on each use by replacing the executable's extension, e.g.
        /// C:\Tool\eCTDTool.exe gives C:\Tool\eCTDTool.ini.
        /// </summary>
        private static string iniFilePath { get { return Path.ChangeExtension(Application.ExecutablePath, ".ini"); } }

        #endregion

        #region ファイル制御

        /// <summary>
        /// ToLower makes the English words case-insensitive, so "YES" gives true; any unlisted
        /// text, including an empty string, gives false.
        /// </summary>
        private static bool toBool(string value)
        {
            bool result = false;

            switch (value.ToLower())
            {
                case "true":
                case "yes":
                case "y":
                case "1":
                case "有り":
                case "有":
                case "はい":
                case "あり":
                    result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Falls back when parsing fails, e.g. "abc" with default 5 returns 5, while "42" returns
        /// 42.
        /// </summary>
        private static int toInt(string value, int defaultValue)
        {
            int result = 0;

            if (!int.TryParse(value, out result))
            {
                result = defaultValue;
            }

            return result;
        }

        #endregion

        #region 公開プロパティ

        public static string XMLOutputPath
        {
            get
            {
                // An empty string means the key is absent or blank.
                return IniFileHandler.GetPrivateProfileString("Settings", "XMLSavePath", "", iniFilePath);
            }
            set
            {
                IniFileHandler.WritePrivateProfileString("Settings", "XMLSavePath", value, iniFilePath);
            }
        }

        public static string HL7SchemaPath
        {
            get
            {
                return IniFileHandler.GetPrivateProfileString("Settings", "HL7SchemaPath", "", iniFilePath);
            }
            set
            {
                IniFileHandler.WritePrivateProfileString("Settings", "HL7SchemaPath", value, iniFilePath);
            }
        }

        public static bool IsDebug
        {
            get
            {
                // The "false" default makes a missing key read as false; the setter writes only
                // "true" or "false", which toBool reads back.
                return toBool(IniFileHandler.GetPrivateProfileString("Settings", "Debug", "false", iniFilePath));
            }
            set
            {
                IniFileHandler.WritePrivateProfileString("Settings", "Debug", (value ? "true" : "false"), iniFilePath);
            }
        }

        #endregion
    }
}
