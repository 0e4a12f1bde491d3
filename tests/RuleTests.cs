using System.Linq;
using Xunit;
using WindowsFormsApplication1;

namespace Tests
{
    // The rules that Dat_Chk_S and Pos_Get apply to an entry of the question grid.
    public class RuleTests
    {
        static Form1 Editor()
        {
            var f = App.Start(App.NewData());
            App.Set(f, "Sav_Row", 0);
            return f;
        }

        static string Check(Form1 f, int col, string text)
        {
            App.Set(f, "Sav_Col", col);
            bool ok = f.Dat_Chk_S(text);
            string msg = App.C<System.Windows.Forms.Label>(f, "label9").Text;
            Assert.Equal(ok, msg == "");
            return msg;
        }

        [Theory]
        [InlineData("かっこなし", "前かっこ がありません。")]
        [InlineData("(漢字を書く", "後かっこ がありません。")]
        [InlineData("(一)(二)(三)(四)", "出題数が多すぎます。問題の指定は３組までです。")]
        [InlineData("(一)(二)(三))", "出題数が多すぎます。問題の指定は３組までです。")]
        [InlineData("()を書く", "かっこ の指定が不正です。")]
        [InlineData("(一{二)三}", "かっこ の指定が不正です。")]
        [InlineData("(一)二)", "かっこ の指定が不正です。")]
        [InlineData("(一}", "かっこ の指定が不正です。")]
        public void A_wrong_sentence_is_rejected_with_its_message_and_the_cell_kept(string text, string message)
        {
            var f = Editor();
            Assert.Equal(message, Check(f, 1, text));
            Assert.Null(App.Grid(f, 3)[1, 0].Value);
            f.Close();
        }

        [Theory]
        [InlineData("(漢字)", "かん/じ/x", "/ の数が違います。")]
        [InlineData("(漢字)", "/かんじ", "最初の / の前に文字がありません。")]
        [InlineData("(漢字字)", "か//じ", "/ / の間に文字がありません。")]
        [InlineData("(漢字)", "かん/", "最後が / になっています。")]
        [InlineData(null, "かん", "/ の数が違います。")]   // no sentence accepted yet
        public void Wrong_readings_are_rejected_with_their_message(string sentence, string readings, string message)
        {
            var f = Editor();
            if (sentence != null) Assert.Equal("", Check(f, 1, sentence));
            Assert.Equal(message, Check(f, 2, readings));
            Assert.Null(App.Grid(f, 3)[2, 0].Value);
            f.Close();
        }

        [Fact]
        public void A_sentence_with_all_three_kinds_writes_its_counts()
        {
            var f = Editor();
            Assert.Equal("", Check(f, 1, "ab（漢字）c{かな}d<文>e"));
            var g = App.Grid(f, 3);
            string[] cols = Enumerable.Range(0, 22).Select(c => g[c, 0].Value == null ? null : g[c, 0].Value.ToString()).ToArray();
            Assert.Equal("ab(漢字)c{かな}d<文>e", cols[1]);
            Assert.Equal("4", cols[5]);          // two ( ) characters, one { }, one < >
            Assert.Equal(new[] { "漢字", "かな", "文" }, cols.Skip(6).Take(3));
            Assert.Equal("17", cols[9]);         // 2 + 2*2 + 1 + 3*2 + 1 + 1*2 + 1
            Assert.Equal(new[] { "2", "2", "1", "3", "1", "1", "1" }, cols.Skip(10).Take(7));
            Assert.Equal(new[] { "1", "2", "3" }, cols.Skip(19).Take(3));
            Assert.Equal("", Check(f, 2, "かん/じ/かな/ぶん"));
            Assert.Equal("かん/じ/かな/ぶん", g[2, 0].Value);
            f.Close();
        }

        [Fact]
        public void Pos_Get_picks_the_earliest_found_bracket()
        {
            var f = Editor();
            Assert.Equal(0, f.Pos_Get(-1, -1, -1));
            Assert.Equal(2, f.Pos_Get(5, 3, -1));
            Assert.Equal(3, f.Pos_Get(4, -1, 1));
            Assert.Equal(1, f.Pos_Get(2, 2, 2));
            f.Close();
        }
    }
}
