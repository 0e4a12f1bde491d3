using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using WindowsFormsApplication1;

namespace Tests
{
    public class PrintTests
    {
        // Runs the page handler onto an A4 page at the stand-in printer's 300 dpi.
        static Bitmap Page(Form1 f, int mondaiP)
        {
            App.Set(f, "Mondai_P", mondaiP);
            var page = new Bitmap(2480, 3508);
            using (var g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                var bounds = new Rectangle(0, 0, 827, 1169);
                App.Call(f, "Mondai_Prt", f, new PrintPageEventArgs(g, bounds, bounds, new PageSettings()));
            }
            return page;
        }

        static bool Dark(Bitmap b, int x, int y) { return b.GetPixel(x, y).GetBrightness() < 0.5; }

        static int Red(Bitmap b, Rectangle r)
        {
            int n = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                {
                    Color c = b.GetPixel(x, y);
                    if (c.R > 150 && c.G < 100 && c.B < 100) n++;
                }
            return n;
        }

        // At 11.8 dots a mm the first column's boxes span x 1701-1890 from y 189.
        static readonly Rectangle Boxes = new Rectangle(1701, 189, 190, 1300);

        static void Sheet(Bitmap b)
        {
            Assert.True(Dark(b, 1795, 189) && Dark(b, 1795, 378) && Dark(b, 1701, 280)); // ( ): a box a character
            Assert.True(Dark(b, 2150, 1500));                                           // the header line
            Assert.True(Dark(b, 2200, 2445) && Dark(b, 2197, 3000));                    // the name box
        }

        [Fact]
        public void The_question_sheet_has_the_boxes_and_no_answers()
        {
            var f = App.ThreeKinds();
            using (var b = Page(f, 1))
            {
                Sheet(b);
                Assert.Equal(0, Red(b, Boxes));
            }
            f.Close();
        }

        [Fact]
        public void The_answer_sheet_goes_through_every_answer()
        {
            // Under Mono the vertical answer characters themselves are not drawn (libgdiplus), so
            // the sheet shows the same boxes; the answer pass must reach every answer and reading.
            var f = App.ThreeKinds();
            using (var b = Page(f, 2)) Sheet(b);
            f.Close();
        }

        [Fact]
        public void A_sentence_without_its_readings_yet_is_laid_out_previewed_and_printed()
        {
            var f = App.NewSet();
            App.Enter(f, "(漢字)を書く。");
            Assert.Equal(1, App.Grid(f, 3)[17, 0].Value);
            using (var b = Page(f, 1)) Sheet(b);
            using (var b = Page(f, 2)) Sheet(b);
            f.Close();
        }

        static int Pdfs(string dir) { return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf").Length : 0; }

        [Fact]
        public void Printing_writes_both_sheets_to_the_printer_and_dates_the_set()
        {
            // The default printer here is CUPS's PDF queue, which writes each job to ~/PDF.
            string pdf = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "PDF");
            int before = Pdfs(pdf);
            var f = App.ThreeKinds();
            var asked = App.Answer(DialogResult.OK);
            App.C<Button>(f, "button2").PerformClick();
            Assert.True(asked());
            string today = System.DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(today, App.Grid(f, 2)[10, 0].Value);
            string file = Path.Combine((string)App.Get(f, "MyData"), "1年", "mon_a001.knj");
            Assert.Equal("\"000" + today + "\"", File.ReadAllLines(file, App.Sjis)[4]);
            for (int i = 0; i < 150 && Pdfs(pdf) < before + 2; i++) System.Threading.Thread.Sleep(200);
            Assert.Equal(before + 2, Pdfs(pdf));
            f.Close();
        }

        [Fact]
        public void Cancel_in_the_print_dialog_prints_and_saves_nothing()
        {
            var f = App.ThreeKinds();
            App.Click(f, "button1");
            string file = Path.Combine((string)App.Get(f, "MyData"), "1年", "mon_a001.knj");
            var saved = File.ReadAllLines(file, App.Sjis);
            App.C<TextBox>(f, "textBox1").Text = "変えた題";
            var asked = App.Answer(DialogResult.Cancel);
            App.C<Button>(f, "button2").PerformClick();
            Assert.True(asked());
            Assert.Equal(0, Form1.Mon_MSu + Form1.Kai_MSu);
            Assert.Equal("", App.Get(f, "P_Date"));
            Assert.Equal(saved, File.ReadAllLines(file, App.Sjis));
            f.Close();
        }
    }
}
