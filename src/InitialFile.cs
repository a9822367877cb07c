/*
 * Reads and writes settings in an INI file through the private profile functions in KERNEL32. The
 * constructor points the file path at the entry executable with its extension changed to ini, and
 * records that file's directory and the local application data folder. Derived classes such as
 * GramLocSettings then call the protected ReadProfile and WriteProfile helpers, each of which
 * passes the current path to the API. Values are stored as text: integers as decimal strings and
 * booleans as True or False.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;

namespace GramLoc
{
    /// <summary>
    /// 外部アプリケーションの初期設定ファイルである
    /// ExeFileName.Iniを読み書きするDLLを使う
    /// </summary>
    public class InitialFile {
        #region Win32API
        /// <summary>
        /// Copies the key's value, or lpDefault when the key is missing, into lpReturnedString.
        /// That buffer must have room for nSize characters.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName);

        /// <summary>
        /// Bound explicitly to the ANSI entry point so the value comes back as raw bytes rather
        /// than as a string.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        public static extern uint GetPrivateProfileStringByByteArray(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            byte[] lpReturnedString,
            uint nSize,
            string lpFileName);

        /// <summary>
        /// Returns the value as an unsigned integer. ReadProfileInt casts it back to int.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileInt(
            string lpAppName,
            string lpKeyName,
            int nDefault,
            string lpFileName);

        [DllImport("KERNEL32.DLL")]
        public static extern uint WritePrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpString,
            string lpFileName);
        #endregion

        /// <summary>
        /// INIファイルのパス
        /// </summary>
        protected string mIniFilePath = "";
        /// <summary>
        /// INIファイルのあるディレクトリ
        /// </summary>
        protected string mIniFileDir = "";
        /// <summary>
        /// ローカル アプリケーション データのディレクトリ
        /// </summary>
        protected string mLocalApplicationData = "";
        /// <summary>
        /// ローカル アプリケーション データのディレクトリを表すマクロ
        /// </summary>
        protected string mLOCALAPPLICATIONDATA = "%LOCALAPPLICATIONDATA%";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InitialFile() {

            // GetEntryAssembly gives the started executable, not this library. For example,
            // Tool.exe yields Tool.ini in the same folder.
            Assembly myAssembly = Assembly.GetEntryAssembly();
            String s = myAssembly.Location;
            mIniFilePath = Path.ChangeExtension(s, "ini");
            mIniFileDir = Path.GetDirectoryName(s);

            // Resolved once here and kept for derived classes.
            mLocalApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// INIファイルパス
        /// </summary>
        public string IniFilePath
        {
            get
            {
                return mIniFilePath;
            }

            set
            {
                // Recomputing the directory keeps mIniFileDir in step with the newly set path.
                mIniFilePath = value;
                mIniFileDir = Path.GetDirectoryName(mIniFilePath);
            }
        }

        /// <summary>
        /// INIファイルへの書き込み
        /// </summary>
        protected void WriteProfile(string sAppName, string sKeyName, string sValue) {
            WritePrivateProfileString(sAppName, sKeyName, sValue, mIniFilePath);
        }

        /// <summary>
        /// INIファイルへの書き込み　重載１
        /// </summary>
        protected void WriteProfile(string sAppName, string sKeyName, int nValue) {
            // Stored as decimal text, which ReadProfileInt can parse back.
            WritePrivateProfileString(sAppName, sKeyName, nValue.ToString(), mIniFilePath);
        }

        /// <summary>
        /// INIファイルへの書き込み　重載２
        /// </summary>
        protected void WriteProfile(string sAppName, string sKeyName, bool bValue) {
            // The text True or False reads back correctly because both ReadProfileBool overloads
            // compare case-insensitively.
            if (bValue == true) {
                WritePrivateProfileString(sAppName, sKeyName, "True", mIniFilePath);
            }
            else {
                WritePrivateProfileString(sAppName, sKeyName, "False", mIniFilePath);
            }
        }

        /// <summary>
        /// INIファイルの読み出し　重載１　規定値指定
        /// </summary>
        protected string ReadProfileString(string sAppName, string sKeyName, string sDefault) {
            // The buffer holds 10240 characters, and a longer value comes back cut to fit. When
            // the key is absent, the API copies sDefault instead.
            StringBuilder sb = new StringBuilder(10240);

            GetPrivateProfileString(sAppName, sKeyName, sDefault, sb, 10240, mIniFilePath);
            return sb.ToString();
        }

        /// <summary>
        /// INIファイルの読み出し　重載２　規定値なし
        /// </summary>
        protected string ReadProfileString(string sAppName, string sKeyName) {
            StringBuilder sb = new StringBuilder(10240);

            GetPrivateProfileString(sAppName, sKeyName, "", sb, 10240, mIniFilePath);

            return sb.ToString();
        }

        /// <summary>
        /// INIファイルの読み出し　重載３　論理値
        /// </summary>
        protected bool ReadProfileBool(string sAppName, string sKeyName) {
            StringBuilder sb = new StringBuilder(10240);

            GetPrivateProfileString(sAppName, sKeyName, "", sb, 10240, mIniFilePath);

            // The comparison ignores case, so true, TRUE or 1 give true. Anything else, including
            // a missing key, gives false.
            if (string.Compare(sb.ToString(), "true", true) == 0) {
                return true;
            }
            else if (string.Compare(sb.ToString(), "1", true) == 0) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// INIファイルの読み出し　重載４　論理値　規定値指定
        /// </summary>
        protected bool ReadProfileBool(string sAppName, string sKeyName, bool bDefault) {
            StringBuilder sb = new StringBuilder(10240);

            GetPrivateProfileString(sAppName, sKeyName, "", sb, 10240, mIniFilePath);

            // The true and false texts are matched without regard to case. For example, FALSE
            // gives false, while yes falls through to bDefault.
            if (string.Compare(sb.ToString(), "true", true) == 0) {
                return true;
            }
            else if (string.Compare(sb.ToString(), "1", true) == 0) {
                return true;
            }
            else if (string.Compare(sb.ToString(), "false", true) == 0) {
                return false;
            }
            else if (string.Compare(sb.ToString(), "0", true) == 0) {
                return false;
            }

            // Reached for a missing key, an empty value or any unrecognised text.
            return bDefault;
        }

        /// <summary>
        /// INIファイルの読み出し　重載５　整数値
        /// </summary>
        protected int ReadProfileInt(string sAppName, string sKeyName, int nDefault) {
            // A default of -1 comes back as the unsigned value 4294967295, and the unchecked cast
            // turns it back into -1. GramLocSettings relies on this for its timeout default.
            return (int)GetPrivateProfileInt(sAppName, sKeyName, nDefault, mIniFilePath);
        }

    }

}
