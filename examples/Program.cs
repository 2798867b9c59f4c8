/*
 * Asks four questions through DialogKit dialogs and writes each answer, plus a count of non-empty
 * answers, to the Answers section of LibraryExample.ini beside the exe. It then reads everything
 * back to the console and ends with the version dialog.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DialogKits;
using INI_Librarys;

namespace LibraryExample
{
    // DialogKits と INI_Librarys の使い方の例: 公開されている呼び出しを一度ずつ使う
    static class Program
    {
        [STAThread]
        static void Main()
        {
            string[] keys = { "Name", "File", "Folder", "SavePath" };
            // Answers are paired with keys by index, so both arrays must keep the same order and
            // length.
            string[] answers = {
                DialogKit.ShowInputBox("LibraryExample", "名前を入力してください", ""),
                DialogKit.ShowFileDialog("ファイルを開く", "すべてのファイル (*.*)|*.*", ""),
                DialogKit.ShowDirectoryDialog("フォルダを選択してください"),
                DialogKit.ShowSaveFileDialog("保存先を指定", "INIファイル (*.ini)|*.ini", "ini") };

            // 答えと、答えた数を exe の横の INI ファイルに書き込む
            string ini = Application.StartupPath + "\\LibraryExample.ini";
            for (int i = 0; i < keys.Length; i++)
            {
                INI_Library.WriteINI("Answers", keys[i], answers[i], ini);
            }
            // Empty strings are not counted, so if two of the four dialogs return "", Count is
            // written as 2.
            INI_Library.WriteINI("Answers", "Count", answers.Count(a => a != "").ToString(), ini);

            // 読み戻して表示する
            foreach (string key in keys)
            {
                // A 260-character buffer returns at most 259 characters of each value.
                Console.WriteLine(key + " = " + INI_Library.ReadINI_String("Answers", key, "", 260, ini));
            }
            Console.WriteLine("Count = " + INI_Library.ReadINI_Int("Answers", "Count", 0, ini));

            DialogKit.ShowVersionInfo("LibraryExample", Assembly.GetExecutingAssembly().GetName().Version.ToString(), "", "");
        }
    }
}
