using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using WindowsFormsApplication1;

namespace Tests
{
    public class PreviewTests
    {
        static bool Dark(Form1 f, int x, int y)
        {
            // The preview bitmap is transparent where nothing is drawn.
            Color c = App.C<Bitmap>(f, "_bmp").GetPixel(x, y);
            return c.A > 128 && c.GetBrightness() < 0.5;
        }

        static void Enter4(Form1 f)
        {
            for (int i = 0; i < 4; i++)
            {
                App.Enter(f, "(漢字)を書く。");
                App.Enter(f, "かん/じ");
            }
        }

        [Fact]
        public void Gyo_Get_starts_a_new_line_when_a_row_overruns_the_page()
        {
            // On A4縦 (297 mm, characters of 8 mm) each row takes 68 mm and 2.4 mm of spacing,
            // and a line keeps 4 characters free: the fourth row starts line 2.
            var f = App.NewSet();
            Enter4(f);
            var g = App.Grid(f, 3);
            Assert.Equal(new object[] { 1, 1, 1, 2 }, new[] { g[17, 0].Value, g[17, 1].Value, g[17, 2].Value, g[17, 3].Value });
            Assert.Equal(new object[] { 1, 2, 3, 1 }, new[] { g[18, 0].Value, g[18, 1].Value, g[18, 2].Value, g[18, 3].Value });
            Assert.Equal(8, g[3, 3].Value);

            // With the horizontal header the rows start below its line (Kgr_LY 10 mm).
            App.C<CheckBox>(f, "checkBox3").Checked = true;
            Assert.Equal(new object[] { 1, 1, 1, 2 }, new[] { g[17, 0].Value, g[17, 1].Value, g[17, 2].Value, g[17, 3].Value });
            f.Close();
        }

        [Fact]
        public void The_preview_shows_each_bracket_kind_where_Mondai_Dsp_places_it()
        {
            // A4縦 at 0.9 pixel a mm: the first column's boxes span x 130-145 from y 14.
            var f = App.ThreeKinds();
            var pic = App.C<PictureBox>(f, "pictureBox1");
            Assert.Equal(new Size(189, 267), pic.Size);
            Assert.True(Dark(f, 137, 14) && Dark(f, 137, 29) && Dark(f, 137, 44));   // ( ): a box a character
            Assert.True(Dark(f, 130, 20) && Dark(f, 145, 35));
            Assert.True(Dark(f, 137, 76) && Dark(f, 137, 121) && !Dark(f, 137, 100)); // { }: one tall box
            Assert.True(Dark(f, 142, 155) && !Dark(f, 137, 155));                     // < >: a side line
            Assert.True(Dark(f, 164, 100));                                           // the header line
            Assert.True(Dark(f, 175, 186) && Dark(f, 167, 230));                      // the name box
            using (var shot = new Bitmap(pic.Width, pic.Height))
            {
                pic.DrawToBitmap(shot, new Rectangle(Point.Empty, pic.Size));
                Assert.True(shot.GetPixel(137, 14).GetBrightness() < 0.5);
            }
            f.Close();
        }

        [Fact]
        public void Numbers_tiers_size_and_paper_redraw_the_preview_at_once()
        {
            var f = App.ThreeKinds();
            App.C<CheckBox>(f, "checkBox1").Checked = true;
            Assert.True(Dark(f, 137, 21) && !Dark(f, 137, 29));   // the boxes move down below "(1)"
            bool number = false;
            for (int x = 130; x <= 144; x++) for (int y = 14; y < 21; y++) number |= App.C<Bitmap>(f, "_bmp").GetPixel(x, y).A > 0;
            Assert.True(number);

            var tiers = App.C<ComboBox>(f, "comboBox2");
            var divider = App.C<CheckBox>(f, "checkBox2");
            Assert.False(divider.Enabled);
            tiers.SelectedIndex = 2;
            Assert.True(divider.Enabled);
            Assert.False(Dark(f, 50, 126));
            divider.Checked = true;
            Assert.True(Dark(f, 50, 126));                        // the divider between the two tiers

            tiers.SelectedIndex = 0;
            App.C<CheckBox>(f, "checkBox1").Checked = false;
            App.C<NumericUpDown>(f, "numericUpDown1").Value = 150;
            App.Call(f, "numericUpDown1_MouseUp", f, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(Dark(f, 125, 14) && Dark(f, 143, 30));    // 12 mm characters: wider boxes

            var header = App.C<CheckBox>(f, "checkBox3");
            Assert.True(header.Enabled);
            App.C<ComboBox>(f, "comboBox1").SelectedItem = "A4横";
            Assert.False(header.Enabled);
            Assert.Equal(new Size(353, 249), App.C<PictureBox>(f, "pictureBox1").Size);
            Assert.Equal(new Size(353, 249), App.C<Bitmap>(f, "_bmp").Size);
            f.Close();
        }
    }
}
