using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using WindowsFormsApplication1;

namespace Tests
{
    public class SetTests
    {
        static string[] Rows(DataGridView g, int col)
        {
            return Enumerable.Range(0, g.RowCount).Select(r => g[col, r].Value == null ? null : g[col, r].Value.ToString()).ToArray();
        }

        [Fact]
        public void A_set_is_made_saved_and_reopened_with_the_same_rows()
        {
            // 保存 needs the title, and 印刷 a first question too.
            var f = App.NewSet();
            var save = App.C<Button>(f, "button1");
            var print = App.C<Button>(f, "button2");
            Assert.False(save.Enabled || print.Enabled);
            App.C<TextBox>(f, "textBox1").Text = "漢字テスト";
            Assert.True(save.Enabled && !print.Enabled);
            App.ThreeQuestions(f);
            Assert.True(print.Enabled);
            string data = (string)App.Get(f, "MyData");
            var g3 = App.Grid(f, 3);
            Assert.Equal(4, g3.RowCount);
            Assert.Null(g3[1, 3].Value);
            var before = Enumerable.Range(0, 22).Select(c => Rows(g3, c)).ToArray();
            App.Enter(f, "かっこなし");
            Assert.Equal("前かっこ がありません。", App.C<Label>(f, "label9").Text);
            Assert.Equal(4, g3.RowCount);
            Assert.Null(g3[1, 3].Value);

            save.PerformClick();
            string file = Path.Combine(data, "1年", "mon_a001.knj");
            Assert.True(File.Exists(file));
            var asked = App.Answer(DialogResult.No);
            App.C<Button>(f, "button3").PerformClick();
            Assert.True(asked());
            Assert.True(App.C<Panel>(f, "panel1").Visible);
            var g2 = App.Grid(f, 2);
            Assert.Equal(1, g2.RowCount);
            Assert.Equal("漢字テスト", g2[1, 0].Value);

            App.Call(f, "dataGridView2_CellDoubleClick", f, new DataGridViewCellEventArgs(1, 0));
            Assert.True(App.C<Panel>(f, "panel2").Visible);
            Assert.Equal("漢字テスト", App.C<TextBox>(f, "textBox1").Text);
            for (int c = 0; c < 22; c++) Assert.Equal(before[c], Rows(g3, c));
            f.Close();
        }

        [Fact]
        public void A_question_row_is_copied_to_the_end_and_deleted()
        {
            var f = App.ThreeKinds();
            var g3 = App.Grid(f, 3);
            g3.CurrentCell = g3[1, 0];
            Menu(f, "Copy3").PerformClick();
            Assert.Equal(5, g3.RowCount);
            Assert.Equal("(漢字)を書く。", g3[1, 3].Value);
            Assert.Equal("かん/じ", g3[2, 3].Value);
            Assert.Equal(new object[] { "4", 6 }, new[] { g3[0, 3].Value, g3[3, 3].Value });

            g3.CurrentCell = g3[1, 1];
            Menu(f, "LineDel3").PerformClick();
            Assert.Equal(4, g3.RowCount);
            Assert.Equal("<文>を読む。", g3[1, 1].Value);
            Assert.Equal(new object[] { "3", 3 }, new[] { g3[0, 2].Value, g3[3, 1].Value });
            f.Close();
        }

        // A group 1年 holding mon_a001.knj, printed on 2026/12/01, with the given line 5.
        static string Group(string line5)
        {
            string data = App.NewData();
            Directory.CreateDirectory(Path.Combine(data, "1年"));
            App.SetFile(Path.Combine(data, "1年", "mon_a001.knj"), line5, "(漢字)を書く。", "かん/じ", "{ふりがな}", "振り仮名");
            return data;
        }

        static ToolStripMenuItem Menu(Form1 f, string name)
        {
            return App.C<ToolStripMenuItem>(f, name);
        }

        [Fact]
        public void A_copy_gets_the_next_file_without_the_print_date_and_can_be_deleted()
        {
            string data = Group("1102026/12/01");
            var f = App.Start(data);
            var g2 = App.Grid(f, 2);
            Assert.Equal("2026/12/01", g2[10, 0].Value);
            Menu(f, "Copy1").PerformClick();
            string copy = Path.Combine(data, "1年", "mon_a002.knj");
            var lines = File.ReadAllLines(copy, App.Sjis);
            Assert.Equal(File.ReadAllLines(Path.Combine(data, "1年", "mon_a001.knj"), App.Sjis).Skip(8), lines.Skip(8));
            Assert.Equal("\"110\"", lines[4]);
            Assert.Equal(2, g2.RowCount);
            Assert.Equal("", g2[10, 1].Value);
            Assert.Equal("2", g2[0, 1].Value);

            g2.CurrentCell = g2[1, 1];
            var asked = App.Answer(DialogResult.Yes);
            Menu(f, "LineDel1").PerformClick();
            Assert.True(asked());
            Assert.False(File.Exists(copy));
            Assert.Equal(1, g2.RowCount);
            f.Close();
        }

        [Fact]
        public void A_copy_of_a_set_with_no_flags_line_gets_the_flags_off()
        {
            string data = Group("");
            var f = App.Start(data);
            Menu(f, "Copy1").PerformClick();
            var lines = File.ReadAllLines(Path.Combine(data, "1年", "mon_a002.knj"), App.Sjis);
            Assert.Equal(12, lines.Length);
            Assert.Equal("\"000\"", lines[4]);
            Assert.False(File.Exists(Path.Combine(data, "1年", "Temp999.prn")));
            f.Close();
        }

        [Fact]
        public void A_printed_set_opens_locked_until_its_print_date_is_deleted()
        {
            string data = Group("1002026/12/01");
            var f = App.Start(data);
            Menu(f, "Detail1").PerformClick();
            Assert.True(App.C<Panel>(f, "panel2").Visible);
            Assert.False(App.C<Button>(f, "button1").Enabled);
            Assert.False(App.Grid(f, 3).Enabled);
            Assert.Equal(3, App.Grid(f, 3).RowCount);
            App.C<Button>(f, "button3").PerformClick();
            Assert.True(App.C<Button>(f, "button1").Enabled);

            Menu(f, "PDate_Del1").PerformClick();
            Assert.Equal("\"100\"", File.ReadAllLines(Path.Combine(data, "1年", "mon_a001.knj"), App.Sjis)[4]);
            Assert.Equal("", App.Grid(f, 2)[10, 0].Value);
            App.Call(f, "dataGridView2_CellDoubleClick", f, new DataGridViewCellEventArgs(1, 0));
            Assert.True(App.Grid(f, 3).Enabled);
            Assert.True(App.C<Button>(f, "button1").Enabled);
            Assert.True(App.C<CheckBox>(f, "checkBox1").Checked);
            f.Close();
        }
    }
}
