/*
 * Helpers that act on forms from inside their own message loops: a WinForms Timer polls
 * Application.OpenForms, so handlers run while a modal dialog or Application.Run is active. Get
 * and Click reach private fields by reflection, and Hives and Today set up the files under test.
 * Parallel runs are off because all tests share these files and the SystemDrive variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // フォームとダイアログをテストから動かすための道具
    static class UI
    {
        // 開いたフォームのうち which に合うものを Timer で探し、見つけたら act を一度だけ行う
        public static void OnOpen(Func<Form, bool> which, Action<Form> act)
        {
            // A WinForms timer ticks only while this thread pumps messages, for example inside a
            // dialog's modal loop.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(which);
                if (f == null) return;
                // Disposed before act, so act runs only once even if it opens another loop in
                // which the timer could tick again.
                t.Dispose();
                act(f);
            };
            t.Start();
        }

        // Program と同じく Application.Run で開く。その間のメッセージボックスは閉じて数え、
        // 開き終えたら act を行ってから閉じる。返すのはメッセージボックスの数
        public static int Run(Form form, Action act)
        {
            List<Form> boxes = new List<Form>();
            Exception error = null;
            bool done = false;
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                if (box != null)
                {
                    // The same box may be found again on later ticks, so each form is counted
                    // once.
                    if (!boxes.Contains(box)) boxes.Add(box);
                    box.Close();
                }
                else if (!done)
                {
                    done = true;
                    // An exception thrown inside the tick would surface through the message loop
                    // rather than the test, so it is kept and rethrown after Run returns.
                    try { act(); } catch (Exception ex) { error = ex; }
                    if (form.Visible) form.Close();
                }
            };
            t.Start();
            Application.Run(form);
            t.Dispose();
            // Rethrows with the original stack trace so that the failure is reported from act.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return boxes.Count;
        }

        public static T Get<T>(object o, string name)
        {
            // GetField returns null for an unknown or public name, and the call then throws
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        public static void Click(object o, string name)
        {
            Get<ToolStripItem>(o, name).PerformClick();
        }

        // 測る対象のハイブ: /config の六つと、%SystemDrive% 以下の NTUSER.DAT、LocalService と今のユーザーの UsrClass.dat
        public static void Hives(params long[] bytes)
        {
            string drive = Path.Combine(Path.GetTempPath(), "xpdrive");
            Environment.SetEnvironmentVariable("SystemDrive", drive);
            string profiles = drive + "/Documents and Settings";
            string[] paths = new[] { "Default", "SAM", "SECURITY", "Software", "System", "UserDiff" }
                .Select(n => "/config/" + n)
                .Concat(new[] { profiles + "/Tester/NTUSER.DAT",
                                profiles + "/LocalService/Local Settings/Application Data/Microsoft/Windows/UsrClass.dat",
                                profiles + "/" + Environment.UserName + "/Local Settings/Application Data/Microsoft/Windows/UsrClass.dat" })
                .ToArray();
            for (int i = 0; i < paths.Length; i++)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(paths[i]));
                // SetLength gives each file its size without writing data, and bytes[i] pairs with
                // paths[i], so at least nine sizes are needed.
                using (FileStream fs = File.Create(paths[i])) fs.SetLength(bytes[i]);
            }
        }

        // exe の横に置かれる今日のファイル
        public static string Today(string ext)
        {
            // The yyyy.MM.dd pattern gives names such as year.month.day.csv, matching the snapshot
            // files the tests write.
            return Path.Combine(Application.StartupPath, DateTime.Now.ToString("yyyy.MM.dd") + ext);
        }
    }
}
