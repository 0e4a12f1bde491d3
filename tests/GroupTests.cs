using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class GroupTests
    {
        [Fact]
        public void The_window_starts_on_the_groups_and_the_first_groups_sets()
        {
            string data = App.NewData();
            Directory.CreateDirectory(Path.Combine(data, "2年"));
            Directory.CreateDirectory(Path.Combine(data, "1年"));
            App.SetFile(Path.Combine(data, "1年", "mon_a003.knj"), "0002026/12/01", "(漢)", "かん");
            App.SetFile(Path.Combine(data, "1年", "mon_a001.knj"), "000", "(字)", "じ");
            var f = App.Start(data);
            Assert.True(App.C<Panel>(f, "panel1").Visible);
            Assert.False(App.C<Panel>(f, "panel2").Visible);
            var g1 = App.Grid(f, 1);
            Assert.Equal(new[] { "1年", "2年" }, new[] { g1[1, 0].Value, g1[1, 1].Value });
            var g2 = App.Grid(f, 2);
            Assert.Equal(2, g2.RowCount);
            Assert.Equal("\\mon_a001.knj", g2[9, 0].Value);
            Assert.Equal("", g2[10, 0].Value);
            Assert.Equal("000", g2[5, 1].Value);
            Assert.Equal("2026/12/01", g2[10, 1].Value);
            Assert.Equal(3, App.Get(f, "Max_ID"));
            Assert.Same(g2, f.ActiveControl);

            // Another group opens on a double-click.
            g1.CurrentCell = g1[1, 1];
            App.Call(f, "dataGridView1_CellDoubleClick", f, new DataGridViewCellEventArgs(1, 1));
            Assert.Equal("2年", App.Get(f, "Dir_Name"));
            Assert.Equal(0, g2.RowCount);
            f.Close();
        }

        [Fact]
        public void A_group_is_created_from_an_empty_data_folder_and_opened()
        {
            string data = App.NewData();
            var f = App.Start(data);
            Assert.Same(App.C<Button>(f, "button10"), f.ActiveControl);
            Assert.False(App.C<Button>(f, "button6").Enabled);

            var asked = App.Answer(DialogResult.Cancel, "無視");
            App.C<Button>(f, "button10").PerformClick();
            Assert.True(asked());
            Assert.Empty(Directory.GetDirectories(data));

            asked = App.Answer(DialogResult.OK, "1年");
            App.C<Button>(f, "button10").PerformClick();
            Assert.True(asked());
            Assert.True(Directory.Exists(Path.Combine(data, "1年")));
            Assert.Equal("1年", App.Grid(f, 1)[1, 0].Value);
            Assert.Equal("1年", App.Get(f, "Dir_Name"));
            Assert.Equal(0, App.Grid(f, 2).RowCount);
            Assert.True(App.C<Button>(f, "button6").Enabled);
            Assert.Same(App.C<Button>(f, "button6"), f.ActiveControl);
            f.Close();
        }

        [Fact]
        public void Deleting_a_group_is_refused_while_unregistered()
        {
            string data = App.NewData();
            Directory.CreateDirectory(Path.Combine(data, "1年"));
            var f = App.Start(data);
            var asked = App.Answer(DialogResult.OK);
            App.C<Button>(f, "button7").PerformClick();
            Assert.True(asked());
            Assert.Contains("シェアウェア登録がされておりません", App.Shown);
            Assert.True(Directory.Exists(Path.Combine(data, "1年")));
            Assert.Equal(1, App.Grid(f, 1).RowCount);
            f.Close();
        }

        [Fact]
        public void A_registered_program_deletes_the_group_and_lists_the_rest()
        {
            string data = App.NewData();
            Directory.CreateDirectory(Path.Combine(data, "1年"));
            Directory.CreateDirectory(Path.Combine(data, "2年"));
            App.SetFile(Path.Combine(data, "2年", "mon_a001.knj"), "000", "(字)", "じ");
            var f = App.Start(data);
            App.Set(f, "S_Chk_Flg", 0);
            var asked = App.Answer(DialogResult.Yes);
            App.C<Button>(f, "button7").PerformClick();
            Assert.True(asked());
            Assert.False(Directory.Exists(Path.Combine(data, "1年")));
            Assert.Equal(1, App.Grid(f, 1).RowCount);
            Assert.Equal("2年", App.Get(f, "Dir_Name"));
            Assert.Equal(1, App.Grid(f, 2).RowCount);
            f.Close();
        }
    }
}
