/*
 * Reads integer and string values from INI files and writes string values to them by forwarding to
 * Windows kernel32 profile functions through a stateless static class. Each public method passes
 * its arguments straight to one native declaration, and the string reader first allocates a buffer
 * of the caller's requested size.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace INI_Librarys
{
    // INIヘッダークラス
    // ファイル名: INILibrary.cs
    // バージョン: 1.0.2.0
    // このファイルは、Windows APIを使用してINIファイルの読み書きを行うライブラリを提供します。
    // INIファイルからの設定値の取得や、INIファイルへの書き込みを行うメソッドが利用可能です。
    public static class INI_Library
    {
        /// <summary>
        /// CharSet.Auto binds to the Unicode variant on current Windows, so strings marshal as
        /// UTF-16.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Auto)]
        private static extern int WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileInt", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

        // INIファイルから読み込む（整数値）
        public static int ReadINI_Int(string lpAppName, string lpKeyName, int nDefault, string lpFileName)
        {
            // When the key or section is absent, the native call returns nDefault unchanged.
            return GetPrivateProfileInt(lpAppName, lpKeyName, nDefault, lpFileName);
        }

        // INIファイルから読み込む（文字列）
        public static string ReadINI_String(string lpAppName, string lpKeyName, string lpDefault, int bufSize, string lpFileName)
        {
            StringBuilder returnedString = new StringBuilder();
            // Capacity becomes nSize, so longer values are truncated to bufSize minus one
            // characters; for example, bufSize 8 turns "ABCDEFGHIJ" into "ABCDEFG".
            returnedString.Capacity = bufSize;
            // The returned character count is ignored; the buffer itself carries the result,
            // holding lpDefault when the key is missing.
            GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, returnedString, returnedString.Capacity, lpFileName);
            return returnedString.ToString();
        }

        // INIファイルに書き込む。
        public static void WriteINI(string lpAppName, string lpKeyName, string lpString, string lpFileName)
        {
            // In the native API, a null lpKeyName deletes the whole section and a null lpString
            // deletes just the key.
            WritePrivateProfileString(lpAppName, lpKeyName, lpString, lpFileName);
        }
    }
}
