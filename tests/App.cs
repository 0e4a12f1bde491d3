using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WindowsFormsApplication1;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives Form1 as the program joins it, on a temporary data folder: its private fields,
    /// controls and handlers are reached by reflection.
    /// </summary>
    static class App
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        public static string NewData()
        {
            string d = Path.Combine(Path.GetTempPath(), "kanji-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        // Starts the program's window on the data folder, as Main does after reading the settings.
        public static Form1 Start(string data)
        {
            var f = new Form1();
            Set(f, "MyData", data);
            f.Show();
            Application.DoEvents();
            return f;
        }

        // The editor opened by 新規作成 on a new set, in the group 1年 of a new data folder.
        public static Form1 NewSet()
        {
            string data = NewData();
            Directory.CreateDirectory(Path.Combine(data, "1年"));
            var f = Start(data);
            C<Button>(f, "button6").PerformClick();
            return f;
        }

        // A new set in the editor holding one question of each bracket kind.
        public static Form1 ThreeKinds()
        {
            var f = NewSet();
            C<TextBox>(f, "textBox1").Text = "漢字テスト";
            ThreeQuestions(f);
            return f;
        }

        public static void ThreeQuestions(Form1 f)
        {
            Enter(f, "(漢字)を書く。");
            Enter(f, "かん/じ");
            Enter(f, "{ふりがな}をふる");
            Enter(f, "振り仮名");
            Enter(f, "<文>を読む。");
            Enter(f, "ぶん");
        }

        public static object Get(object o, string name) { return o.GetType().GetField(name, All).GetValue(o); }
        public static void Set(object o, string name, object v) { o.GetType().GetField(name, All).SetValue(o, v); }
        public static T C<T>(Form1 f, string name) { return (T)Get(f, name); }
        public static DataGridView Grid(Form1 f, int n) { return C<DataGridView>(f, "dataGridView" + n); }

        public static object Call(object o, string name, params object[] a)
        {
            try { return o.GetType().GetMethod(name, All).Invoke(o, a); }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static void Click(Form1 f, string button) { Call(f, button + "_Click", f, EventArgs.Empty); }

        // Types into textBox5 and presses Enter.
        public static void Enter(Form1 f, string text)
        {
            C<TextBox>(f, "textBox5").Text = text;
            Call(f, "textBox5_KeyDown", f, new KeyEventArgs(Keys.Enter));
        }

        // Answers the next modal window (a message box, InputBox or Form4) with the result,
        // typing text into its first text box when text is given. The returned function tells
        // whether a window was answered, and stops waiting.
        public static Func<bool> Answer(DialogResult result, string text = null)
        {
            var t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                var m = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(x => x.Modal);
                if (m == null) return;
                t.Stop();
                // Mono's message box keeps its message in a field of its own, not in a control.
                Shown = string.Join("|", All_(m).Select(x => x.Text).Concat(m.GetType()
                    .GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(m))));
                if (text != null) All_(m).OfType<TextBox>().First().Text = text;
                if (result == DialogResult.OK && m.AcceptButton != null) m.AcceptButton.PerformClick();
                else m.DialogResult = result;
            };
            Shown = null;
            t.Start();
            return () => { bool asked = !t.Enabled; t.Stop(); return asked; };
        }

        // The texts of the last window that Answer answered.
        public static string Shown;

        static System.Collections.Generic.IEnumerable<Control> All_(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (var y in All_(x)) yield return y;
            }
        }

        // Writes a set file in the program's format.
        public static void SetFile(string path, string flagsAndDate, params string[] questions)
        {
            var lines = new[] { "題", "", "A4縦", "標準", flagsAndDate, "100", "問い", "名前" }.Concat(questions);
            File.WriteAllLines(path, lines.Select(l => "\"" + l + "\""), Sjis);
        }
    }
}
