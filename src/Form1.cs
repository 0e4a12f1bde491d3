/*
 * Manages sets of bracket-marked question sentences, each stored as a Shift_JIS text file in a
 * group folder under a data directory, with a list screen and an editor screen on one form.
 * Setting.ini supplies global defaults and per-paper layout values in millimetres, and Ini_Get
 * reads both kinds. Opening a set reads its file and runs every sentence and reading line through
 * Dat_Chk_S. That method checks the bracket and slash marks and fills derived count columns in
 * dataGridView3. Gyo_Get then turns those counts into lengths and places each question in a block
 * and line. Dat_Wrt writes the header values and question pairs back, and a copied set loses its
 * print date.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form
    {
        // 設定（Setting.ini）
        private string[] Ini_Txt;
        /// <summary>
        /// Global values from the lines before the first section of Setting.ini: MyData becomes the
        /// full data folder path, D_Paper the paper chosen by default, and ToiD and Name_C the
        /// values a new set's textBox3 and textBox4 start with.
        /// </summary>
        private string MyData = "";
        private string Shisetsu = "";
        private string Name_C = "";
        private string ToiD = "";
        private string D_Paper = "";
        private string Kaito_Color = "";
        private string Prn_Name = "";

        // 用紙ごとの設定（長さは mm）
        private string PaperSz = "";
        /// <summary>
        /// Values of the chosen paper section, set together by Paper_Set; F_Size_B is F_Size scaled
        /// by the editor's zoom percent.
        /// </summary>
        private int P_Size;
        private double P_Tate, P_Yoko, P_Zoom, Print_X, Print_Y;
        private string F_Name, No_F, Dai_F, Name_F, Shi_F, Toi_F;
        private double F_Size, F_Size_B, Box_LDW;
        private double Dai_X, Dai_Y, Dai_S;
        private double Name_X, Name_Y, Name_S, Name_LX, Name_LY, Name_LW, Name_LH, Name_LDW;
        private double Kgr_LX, Kgr_LY, Kgr_LL, Kgr_LDW;
        private double Cnt_LX, Cnt_LL, Cnt_LDW;
        private double Shi_X, Shi_Y, Shi_S;
        private double Toi_X, Toi_Y, Toi_S;

        // 状態
        private string Dir_Name = "";
        private string ID_Name = "";
        private string Name_Txt = "";
        private string P_Date = "";
        private string To_ymd = "";
        /// <summary>
        /// Ctrl_Flg selects the screen (1 list, 2 editor), New_Flg marks an unsaved new set,
        /// First_Flg silences change handlers during loading, Mondai_Su is the question count of
        /// the last accepted sentence, and Max_ID is the highest file number in the open group.
        /// </summary>
        private int Ctrl_Flg, New_Flg, First_Flg, Mondai_P, Mondai_Su, Max_ID, Cu_Row;
        /// <summary>
        /// Sav_Col and Sav_Row name the dataGridView3 cell that Dat_Chk_S checks and writes: column
        /// 1 holds a sentence and column 2 its readings.
        /// </summary>
        private int Sav_Col, Sav_Row, Col, Row;
        // The registration state: above 0 the program is unregistered, 4 tells of an expired
        // trial. Nothing in this program registers it, so it starts unregistered.
        private int S_Chk_Flg = 1;
        // 印刷部数（Form4 が設定する）
        public static int Mon_MSu, Kai_MSu;
        private System.Drawing.Printing.PrintDocument pd;
        private Bitmap _bmp;

        public Form1()
        {
            InitializeComponent();
            // The settings are read before anything is shown; First_Flg keeps the layout
            // handlers quiet while the combo boxes are filled.
            First_Flg = 1;
            // Setting.ini sits beside the program and is read once as UTF-8; every later Ini_Get
            // scans these lines, so edits to the file take effect only after a restart.
            Ini_Txt = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\Setting.ini", Encoding.UTF8);
            // MyData in Setting.ini is taken relative to the program folder; Path.Combine returns
            // it unchanged if it is a rooted path.
            MyData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Ini_Get("", "MyData"));
            // CreateDirectory does nothing when the folder exists, so a first run starts with an
            // empty data folder and no groups.
            Directory.CreateDirectory(MyData);
            Shisetsu = Ini_Get("", "Shisetsu");
            Name_C = Ini_Get("", "Name_C");
            ToiD = Ini_Get("", "ToiD");
            D_Paper = Ini_Get("", "D_Paper");
            Kaito_Color = Ini_Get("", "Kaito_Color");
            Prn_Name = Ini_Get("", "Prn_Name");
            // Each [section] line becomes a paper choice in comboBox1, in file order; the global
            // keys have no section line and so are not offered.
            foreach (string T in Ini_Txt)
            {
                if (T.StartsWith("[")) comboBox1.Items.Add(T.Trim('[', ']'));
            }
            comboBox1.Text = D_Paper;
            comboBox2.SelectedIndex = 0;
            To_ymd = DateTime.Now.ToString("yyyyMMdd");
            // The editor grid always keeps one row: the last row is the entry row, and the loops
            // over questions stop at RowCount - 2.
            dataGridView3.RowCount = 1;
            First_Flg = 0;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The program opens on the list screen, with the sets of the first group listed.
            Ctrl_Flg = 1;
            Group_Get();
            Mondai_Get();
            Gmn_Clr();
        }

        /// <summary>
        /// Reads one value of the settings: Key=Value lines, before the first [paper] line for
        /// Sec "" and under [Sec] for a paper. A missing key gives "".
        /// </summary>
        private string Ini_Get(string Sec, string Key)
        {
            // Cur starts as "", so keys before any section line match Sec "". The first matching
            // line wins, and the "=" in the test keeps a key from matching a longer one: Key
            // "P_Size" skips "P_Sizes=4" but takes "P_Size=4" and returns "4".
            string Cur = "";
            foreach (string T in Ini_Txt)
            {
                if (T.StartsWith("[")) Cur = T.Trim('[', ']');
                else if ((Cur == Sec) && T.StartsWith(Key + "=")) return T.Substring(Key.Length + 1);
            }
            return "";
        }

        private double Ini_D(string Sec, string Key)
        {
            // Invariant culture reads "12.5" as twelve and a half whatever the system's decimal
            // mark; the "" of a missing key makes the conversion throw FormatException.
            return System.Convert.ToDouble(Ini_Get(Sec, Key), System.Globalization.CultureInfo.InvariantCulture);
        }

        // 用紙の設定を読む
        private void Paper_Set(string Sec)
        {
            // PaperSz keeps the section name; SG3_UnLock enables checkBox3 only when that name
            // contains 縦.
            PaperSz = Sec;
            // Every key of the section is needed: a missing key converts "" and throws, leaving
            // the fields set before it already overwritten.
            P_Size = System.Convert.ToInt32(Ini_Get(Sec, "P_Size"));
            P_Tate = Ini_D(Sec, "P_Tate");
            P_Yoko = Ini_D(Sec, "P_Yoko");
            P_Zoom = Ini_D(Sec, "P_Zoom");
            Print_X = Ini_D(Sec, "Print_X");
            Print_Y = Ini_D(Sec, "Print_Y");
            F_Name = Ini_Get(Sec, "F_Name");
            F_Size = Ini_D(Sec, "F_Size");
            No_F = Ini_Get(Sec, "No_F");
            Box_LDW = Ini_D(Sec, "Box_LDW");
            Dai_F = Ini_Get(Sec, "Dai_F");
            Dai_S = Ini_D(Sec, "Dai_S");
            Dai_X = Ini_D(Sec, "Dai_X");
            Dai_Y = Ini_D(Sec, "Dai_Y");
            Name_F = Ini_Get(Sec, "Name_F");
            Name_S = Ini_D(Sec, "Name_S");
            Name_X = Ini_D(Sec, "Name_X");
            Name_Y = Ini_D(Sec, "Name_Y");
            Name_LX = Ini_D(Sec, "Name_LX");
            Name_LY = Ini_D(Sec, "Name_LY");
            Name_LW = Ini_D(Sec, "Name_LW");
            Name_LH = Ini_D(Sec, "Name_LH");
            Name_LDW = Ini_D(Sec, "Name_LDW");
            Kgr_LX = Ini_D(Sec, "Kgr_LX");
            Kgr_LY = Ini_D(Sec, "Kgr_LY");
            Kgr_LL = Ini_D(Sec, "Kgr_LL");
            Kgr_LDW = Ini_D(Sec, "Kgr_LDW");
            Cnt_LX = Ini_D(Sec, "Cnt_LX");
            Cnt_LL = Ini_D(Sec, "Cnt_LL");
            Cnt_LDW = Ini_D(Sec, "Cnt_LDW");
            Shi_F = Ini_Get(Sec, "Shi_F");
            Shi_S = Ini_D(Sec, "Shi_S");
            Shi_X = Ini_D(Sec, "Shi_X");
            Shi_Y = Ini_D(Sec, "Shi_Y");
            Toi_F = Ini_Get(Sec, "Toi_F");
            Toi_S = Ini_D(Sec, "Toi_S");
            Toi_X = Ini_D(Sec, "Toi_X");
            Toi_Y = Ini_D(Sec, "Toi_Y");
        }

        /// <summary>
        /// Checks the text for cell (Sav_Col, Sav_Row), returns whether it passes and leaves the
        /// reason in label9 on failure. Column 1 sentences may hold up to three bracket pairs of
        /// the kinds ( ), { } or &lt; &gt;; an accepted sentence fills columns 3 to 21 with counts
        /// and segment lengths. Column 2 readings must hold exactly one slash fewer than the row's
        /// question count. Passing text, normalized, is written back to the cell.
        /// </summary>
        public bool Dat_Chk_S(string Txt)
        {
            // C holds the kind of each opening mark (1 round, 2 curly, 3 angle), C_ its position,
            // C__ the position of the matching closing mark and P__ that mark's kind. Index 0
            // serves only the search for a fourth mark, and P, P_ and A_ hold the search results
            // for the three kinds.
            int[] C = new int[4];
            int[] P = new int[4];
            int[] C_ = new int[4];
            int[] P_ = new int[4];
            int[] A_ = new int[4];
            int[] C__ = new int[4];
            int[] P__ = new int[4];
            int[] Chk_C = new int[256];
            int[] Mon_Su = new int[8];
            int i, j, K;
            bool Nx = true;

            label9.Text = "";
            // -1 means no such mark; the pair checks below rely on it for pairs that are absent.
            for (i = 0; i <= 3; i++)
            {
                C_[i] = -1;
                C__[i] = -1;
            }
            switch (Sav_Col)
            {
                case 1:	// 1つめ
                    // Full-width brackets count the same as ASCII ones and are stored in their
                    // ASCII form.
                    Txt = Txt.Replace("（", "(");
                    Txt = Txt.Replace("）", ")");
                    Txt = Txt.Replace("｛", "{");
                    Txt = Txt.Replace("｝", "}");
                    Txt = Txt.Replace("＜", "<");
                    Txt = Txt.Replace("＞", ">");
                    i = 1;
                    // Each step takes whichever of the three marks comes first after the last one
                    // found, and Pos_Get names its kind. Example: in "a{b}c(d)" the first opening
                    // is { at 1 (kind 2); the next search starts at 2 and finds ( at 5 (kind 1).
                    P[i] = Txt.IndexOf('(', 0);
                    P_[i] = Txt.IndexOf('{', 0);
                    A_[i] = Txt.IndexOf('<', 0);
                    if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                    {
                        C[i] = Pos_Get(P[i], P_[i], A_[i]);
                        if (C[i] == 1) C_[i] = P[i];
                        if (C[i] == 2) C_[i] = P_[i];
                        if (C[i] == 3) C_[i] = A_[i];
                        i = 2;
                        P[i] = Txt.IndexOf('(', C_[1] + 1);
                        P_[i] = Txt.IndexOf('{', C_[1] + 1);
                        A_[i] = Txt.IndexOf('<', C_[1] + 1);
                        if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                        {
                            C[i] = Pos_Get(P[i], P_[i], A_[i]);
                            if (C[i] == 1) C_[i] = P[i];
                            if (C[i] == 2) C_[i] = P_[i];
                            if (C[i] == 3) C_[i] = A_[i];
                            i = 3;
                            P[i] = Txt.IndexOf('(', C_[2] + 1);
                            P_[i] = Txt.IndexOf('{', C_[2] + 1);
                            A_[i] = Txt.IndexOf('<', C_[2] + 1);
                            if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                            {
                                C[i] = Pos_Get(P[i], P_[i], A_[i]);
                                if (C[i] == 1) C_[i] = P[i];
                                if (C[i] == 2) C_[i] = P_[i];
                                if (C[i] == 3) C_[i] = A_[i];
                                i = 0;
                                P[i] = Txt.IndexOf('(', C_[3] + 1);
                                P_[i] = Txt.IndexOf('{', C_[3] + 1);
                                A_[i] = Txt.IndexOf('<', C_[3] + 1);
                                // A fourth opening mark fails the text; the break leaves the
                                // switch, so the closing marks are never searched.
                                if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                                {
                                    label9.Text = "出題数が多すぎます。問題の指定は３組までです。";
                                    Nx = false; break;
                                }
                            }
                        }
                    }
                    else
                    {
                        label9.Text = "前かっこ がありません。";
                        Nx = false; break;
                    }
                    i = 1;
                    // Closing marks are found the same way, independently of the openings; the
                    // checks below pair them up by order.
                    P[i] = Txt.IndexOf(')', 0);
                    P_[i] = Txt.IndexOf('}', 0);
                    A_[i] = Txt.IndexOf('>', 0);
                    if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                    {
                        P__[i] = Pos_Get(P[i], P_[i], A_[i]);
                        if (P__[i] == 1) C__[i] = P[i];
                        if (P__[i] == 2) C__[i] = P_[i];
                        if (P__[i] == 3) C__[i] = A_[i];
                        i = 2;
                        P[i] = Txt.IndexOf(')', C__[1] + 1);
                        P_[i] = Txt.IndexOf('}', C__[1] + 1);
                        A_[i] = Txt.IndexOf('>', C__[1] + 1);
                        if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                        {
                            P__[i] = Pos_Get(P[i], P_[i], A_[i]);
                            if (P__[i] == 1) C__[i] = P[i];
                            if (P__[i] == 2) C__[i] = P_[i];
                            if (P__[i] == 3) C__[i] = A_[i];
                            i = 3;
                            P[i] = Txt.IndexOf(')', C__[2] + 1);
                            P_[i] = Txt.IndexOf('}', C__[2] + 1);
                            A_[i] = Txt.IndexOf('>', C__[2] + 1);
                            if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                            {
                                P__[i] = Pos_Get(P[i], P_[i], A_[i]);
                                if (P__[i] == 1) C__[i] = P[i];
                                if (P__[i] == 2) C__[i] = P_[i];
                                if (P__[i] == 3) C__[i] = A_[i];
                                i = 0;
                                P[i] = Txt.IndexOf(')', C__[3] + 1);
                                P_[i] = Txt.IndexOf('}', C__[3] + 1);
                                A_[i] = Txt.IndexOf('>', C__[3] + 1);
                                if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                                {
                                    label9.Text = "出題数が多すぎます。問題の指定は３組までです。";
                                    Nx = false; break;
                                }
                            }
                        }
                    }
                    else
                    {
                        label9.Text = "後かっこ がありません。";
                        Nx = false; break;
                    }
                    // The first pair needs at least one character inside: with ( at 2, the closing
                    // mark must be at 4 or later.
                    if (C__[1] <= C_[1] + 1)
                    {
                        label9.Text = "かっこ の指定が不正です。";
                        Nx = false;
                    }
                    else
                    {
                        if (C_[2] >= 0)
                        {
                            // The second pair must open after the first closes and hold at least
                            // one character, and a second closing mark with no opening partner
                            // fails too. The third pair is checked the same way against the
                            // second.
                            if ((C__[1] > C_[2]) | (C__[2] <= C_[2] + 1))
                            {
                                label9.Text = "かっこ の指定が不正です。";
                                Nx = false; break;
                            }
                        }
                        else if (C__[2] >= 0)
                        {
                            label9.Text = "かっこ の指定が不正です。";
                            Nx = false; break;
                        }
                        if (C_[3] >= 0)
                        {
                            if ((C__[2] > C_[3]) | (C__[3] <= C_[3] + 1))
                            {
                                label9.Text = "かっこ の指定が不正です。";
                                Nx = false; break;
                            }
                        }
                        else if (C__[3] >= 0)
                        {
                            label9.Text = "かっこ の指定が不正です。";
                            Nx = false; break;
                        }
                        // Each pair must close with the kind it opened with, so "(ab}" fails.
                        if ((C[1] != P__[1]) | (C[2] != P__[2]) | (C[3] != P__[3]))
                        {
                            label9.Text = "かっこ の指定が不正です。";
                            Nx = false;
                        }
                        else
                        {
                            label9.Text = "";
                            // A round pair counts each character inside it as one question, and a
                            // curly or angle pair counts as one. Example: "ab(cd)e{f}" gives 2 + 1
                            // = 3 questions.
                            Mondai_Su = 0;
                            for (i = 1; i <= 3; i++)
                            {
                                if (C[i] == 1) Mondai_Su = Mondai_Su + C__[i] - C_[i] - 1;
                                if (C[i] > 1) Mondai_Su++;
                            }
                            for (i = 1; i <= 7; i++) Mon_Su[i] = 0;

                            dataGridView3[Sav_Col, Sav_Row].Value = Txt;
                            dataGridView3[5, Sav_Row].Value = Mondai_Su.ToString();
                            // Columns 6 to 8 get the text inside each pair, or "" for a missing
                            // pair.
                            dataGridView3[6, Sav_Row].Value = Txt.Substring(C_[1] + 1, C__[1] - C_[1] - 1);
                            // Mon_Su[1..7] are the lengths of alternating outside and inside
                            // segments: before pair 1, inside it, between pairs 1 and 2, and so
                            // on. The inside of a curly pair always counts as 3 whatever its text.
                            // The rest of the sentence after the last pair fills the next outside
                            // slot, and later slots stay 0.
                            Mon_Su[1] = C_[1];
                            if (C[1] == 2) Mon_Su[2] = 3; else Mon_Su[2] = C__[1] - C_[1] - 1;
                            if (C_[2] == -1)
                            {
                                dataGridView3[7, Sav_Row].Value = "";
                                Mon_Su[3] = Txt.Length - (C__[1] + 1);
                            }
                            else
                            {
                                dataGridView3[7, Sav_Row].Value = Txt.Substring(C_[2] + 1, C__[2] - C_[2] - 1);
                                Mon_Su[3] = C_[2] - C__[1] - 1;
                                if (C[2] == 2) Mon_Su[4] = 3; else Mon_Su[4] = C__[2] - C_[2] - 1;
                            }
                            if (C_[3] == -1)
                            {
                                dataGridView3[8, Sav_Row].Value = "";
                                if (C_[2] >= 0) Mon_Su[5] = Txt.Length - (C__[2] + 1);
                            }
                            else
                            {
                                dataGridView3[8, Sav_Row].Value = Txt.Substring(C_[3] + 1, C__[3] - C_[3] - 1);
                                Mon_Su[5] = C_[3] - C__[2] - 1;
                                if (C[3] == 2) Mon_Su[6] = 3; else Mon_Su[6] = C__[3] - C_[3] - 1;
                                Mon_Su[7] = Txt.Length - (C__[3] + 1);
                            }
                            // K weighs inside segments double, the same weight Gyo_Get uses.
                            // Example: "ab(cd)e" gives segments 2, 2, 1, so K = 2 + 4 + 1 = 7 in
                            // column 9. The segments go in columns 10 to 16 and the pair kinds in
                            // 19 to 21.
                            K = 0;
                            for (i = 1; i <= 7; i++)
                            {
                                dataGridView3[i + 9, Sav_Row].Value = Mon_Su[i].ToString();
                                switch (i)
                                {
                                    case 2:
                                    case 4:
                                    case 6:
                                        K += Mon_Su[i] * 2;
                                        break;
                                    default:
                                        K += Mon_Su[i];
                                        break;
                                }
                            }
                            dataGridView3[9, Sav_Row].Value = K.ToString();
                            for (i = 1; i <= 3; i++) dataGridView3[i + 18, Sav_Row].Value = C[i].ToString();
                        }
                    }
                    break;
                case 2:	// 2つめ
                    // 数が合っているかチェック
                    for (i = 0; i < 7; i++) Chk_C[i] = -1;
                    j = System.Convert.ToInt32(dataGridView3[5, Sav_Row].Value);    // 問題数 
                    // Full-width slashes count as separators and are stored in their ASCII form.
                    Txt = Txt.Replace("／", "/");
                    // A missing slash leaves -1, so the next search restarts at 0. Example: j = 2
                    // and "ab/c": the slash is found at 2, and the last pass, searching from 3,
                    // finds none, so the count is right.
                    for (i = 1; i <= j; i++)
                    {
                        // 最後のみ
                        if (i == j) Chk_C[0] = Txt.IndexOf('/', Chk_C[i - 1] + 1);
                        else Chk_C[i] = Txt.IndexOf('/', Chk_C[i - 1] + 1);
                    }
                    // 最後以外に最後の位置があるならば
                    // A slash found on the last pass, even at position 0, is one too many. With no
                    // question counted (j = 0, the sentence not yet accepted), no readings can fit.
                    if ((Chk_C[0] >= 0) | (j == 0))
                    {
                        label9.Text = "/ の数が違います。";
                        Nx = false;
                    }
                    else
                    {
                        // 興味深いことだが、問題数が１つのときは、最初でエラーにはならない。
                        if (j > 1)
                        {
                            // 最初の / の前には文字がないとエラー
                            if (Chk_C[1] < 1)
                            {
                                label9.Text = "最初の / の前に文字がありません。";
                                Nx = false; break;
                            }
                        }
                        // With the last pass clear, entry 0 is -1 again, so for i = 1 this asks
                        // for a character before the first slash. A -1 left by a missing slash
                        // also fails here.
                        for (i = 1; i <= j - 1; i++)
                        {
                            // ２つの / の間（１文字分）に文字がないとエラー
                            if (Chk_C[i] <= Chk_C[i - 1] + 1)
                            {
                                label9.Text = "/ / の間に文字がありません。";
                                Nx = false; break;
                            }
                        }
                        // A final slash with nothing after it fails; with one question, entry 0 is
                        // -1 and the test is skipped.
                        if ((Chk_C[j - 1] >= 0) && (Txt.Length - 1 == Chk_C[j - 1]))
                        {
                            label9.Text = "最後が / になっています。";
                            Nx = false;
                        }
                    }
                    break;
            }
            // Only passing text replaces the cell, in its normalized form; on failure the cell
            // keeps what it held.
            if (Nx == true) dataGridView3[Sav_Col, Sav_Row].Value = Txt;
            return Nx;
        }

        /// <summary>
        /// Returns the kind of the smallest non-negative position: 1 for Ps1, 2 for Ps2, 3 for Ps3,
        /// and 0 when all are -1. A tie goes to the earlier argument. Example: (5, 2, -1) gives 2.
        /// </summary>
        public int Pos_Get(int Ps1, int Ps2, int Ps3)
        {
            int I;
            int Rtn = 0;

            I = -1;
            if (Ps1 >= 0)
            {
                I = Ps1;
                Rtn = 1;
            }
            if (Ps2 >= 0) { if ((I == -1) | (Ps2 < I)) { I = Ps2; Rtn = 2; } }
            if (Ps3 >= 0) { if ((I == -1) | (Ps3 < I)) Rtn = 3; }
            return Rtn;
        }

        /// <summary>
        /// Turns each question's segment counts (columns 10 to 16) into a length along the line,
        /// packs questions into blocks that fit the usable paper length, and writes the block
        /// number to column 17 and the place within the block to column 18. It then refreshes the
        /// running totals and the display.
        /// </summary>
        private void Gyo_Get()
        {
            int i, j, k, l, m;
            double Gyo_L;
            int[] Su1 = new int[7];
            double R_G;
            double Gyo_X;
            string Txt;

            // The zoom box holds a percent: F_Size 10 at 150 gives a working size of 15.
            F_Size_B = F_Size * (double)(numericUpDown1.Value / 100);
            R_G = 0;
            m = 1;
            l = 1;
            // With checkbox 3 the rows start below the header line, so Kgr_LY comes off the usable
            // length before any row is placed.
            if (checkBox3.Checked) Gyo_X = P_Tate - Kgr_LY;
            else Gyo_X = P_Tate;

            // There is something to lay out when the grid has more than the entry row or the first
            // row holds a sentence.
            if ((dataGridView3.RowCount > 1) | (dataGridView3[1, 0].Value != null))
            {
                for (i = 0; i <= dataGridView3.RowCount - 2; i++)
                {
                    Gyo_L = 0;
                    Txt = dataGridView3[1, i].Value.ToString();
                    for (k = 0; k <= 6; k++)
                    {
                        if (dataGridView3[k + 10, i].Value == null) Su1[k] = 0;
                        else Su1[k] = System.Convert.ToInt32(dataGridView3[k + 10, i].Value);
                    }

                    // With checkbox 1, each question takes an extra 0.7 of a character plus a
                    // quarter-character gap.
                    if (checkBox1.Checked) Gyo_L = Gyo_L + (F_Size_B * 0.7) + (F_Size_B / 4);

                    // Outside segments take one character per count and inside segments take two,
                    // matching the weight in Dat_Chk_S. A quarter gap follows the first segment
                    // when it or the first inside segment is non-empty, and follows each inside
                    // segment when the next segment is non-empty. Example at size 10 with counts
                    // 2, 2, 1: 20 + 2.5 + 40 + 2.5 + 10 = 75.
                    for (j = 0; j <= 6; j++)
                    {
                        switch (j)
                        {
                            case 0:
                            case 2:
                            case 4:
                            case 6:
                                Gyo_L = Gyo_L + (F_Size_B * Su1[j]);
                                if (j < 6)
                                {
                                    if (j == 0)
                                    {
                                        if (Su1[0] > 0) Gyo_L = Gyo_L + F_Size_B / 4;
                                        else if (Su1[j + 1] > 0) Gyo_L = Gyo_L + F_Size_B / 4;
                                    }
                                }
                                break;
                            case 1:
                            case 3:
                            case 5:
                                Gyo_L = Gyo_L + (F_Size_B * Su1[j] * 2);
                                if (Su1[j + 1] > 0) Gyo_L = Gyo_L + F_Size_B / 4;
                                break;
                        }
                    }
                    R_G = R_G + Gyo_L;
                    if (Gyo_X - (F_Size_B * 4) < R_G)
                    {
                        m++;
                        l = 1;
                        R_G = Gyo_L;
                    }
                    dataGridView3[17, i].Value = m;
                    dataGridView3[18, i].Value = l;

                    // The space after a question is 0.2 of a character after a sentence ending in
                    // 。 and 0.7 otherwise, plus 0.3 with checkbox 1 or 0.1 without. It is added
                    // after the overflow test, so it counts only against the next question.
                    if (Txt.Substring(Txt.Length - 1) == "。") Gyo_L = 0.2;
                    else Gyo_L = 0.7;
                    if (checkBox1.Checked) Gyo_L = Gyo_L + 0.3;
                    else Gyo_L = Gyo_L + 0.1;

                    R_G = R_G + (F_Size_B * Gyo_L);

                    l++;
                }
            }
            Ruikei_Get();
            Mondai_Dsp();
        }

        // 表示関係

        private void New_Edit()
        {
            // Starts the editor empty: zoom back to 100 percent, no rows but the numbered entry
            // row, and the cursor on its sentence cell.
            Sav_Col = 1;
            Sav_Row = 0;
            numericUpDown1.Value = 100;
            F_Size_B = F_Size * (double)(numericUpDown1.Value / 100);
            textBox5.Text = "";
            // Setting the count to 0 first drops every old row and its values before the single
            // entry row is made.
            dataGridView3.RowCount = 0;
            dataGridView3.RowCount = 1;
            dataGridView3[0, 0].Value = "1";
            dataGridView3.CurrentCell = dataGridView3[1, 0];
            Mondai_Dsp();
            textBox1.Focus();
        }

        /// <summary>
        /// Shows the screen Ctrl_Flg names: 1 the list of groups and question sets, 2 the editor.
        /// The editor starts empty for a new set (New_Flg 1); otherwise it loads the current
        /// dataGridView2 row's file, and a set with a print date opens locked.
        /// </summary>
        private void Gmn_Clr()
        {
            string[] T;
            int i;

            panel1.Visible = (Ctrl_Flg == 1);
            M_Edit1.Visible = (Ctrl_Flg == 1);
            panel2.Visible = (Ctrl_Flg == 2);
            M_Edit2.Visible = (Ctrl_Flg == 2);
            label9.Text = "";
            if (Ctrl_Flg == 1)
            {
                if (dataGridView2.RowCount > 0) this.ActiveControl = dataGridView2;
                else if (dataGridView1.RowCount > 0) this.ActiveControl = button6;
                else this.ActiveControl = button10;
            }
            else if (New_Flg == 1)
            {
                P_Date = "";
                New_Edit();
                Sav_Chk();
            }
            else
            {
                // Column 9 holds the file name with a leading backslash. After the eight header
                // lines, each question takes two lines, sentence then readings. The row count adds
                // the entry row, so a file of 12 lines gives two questions in three rows.
                T = File.ReadAllLines(MyData + "\\" + Dir_Name + "\\" + dataGridView2[9, dataGridView2.CurrentRow.Index].Value.ToString(), Encoding.GetEncoding("Shift_JIS"));
                dataGridView3.RowCount = 0;
                dataGridView3.RowCount = (T.Length - 8) / 2 + 1;
                for (i = 0; i < (T.Length - 8) / 2; i++)
                {
                    Sav_Row = i;
                    Sav_Col = 1;
                    // Quotes are stripped and each line goes through Dat_Chk_S, which refills the
                    // derived columns that the file does not store.
                    Dat_Chk_S(T[8 + i * 2].Replace("\"", ""));
                    Sav_Col = 2;
                    Dat_Chk_S(T[9 + i * 2].Replace("\"", ""));
                }
                Sav_Col = 1;
                // The cursor goes to the entry row at the end.
                Sav_Row = dataGridView3.RowCount - 1;
                dataGridView3.CurrentCell = dataGridView3[Sav_Col, Sav_Row];
                textBox5.Text = "";
                // Numbering, layout and the save buttons are set only after every row is loaded,
                // because Gyo_Get reads the counts Dat_Chk_S wrote.
                Grid3Num();
                Gyo_Get();
                Sav_Chk();
                if (P_Date != "") SG3_Lock();
                this.ActiveControl = textBox5;
            }
        }

        /// <summary>
        /// Saving needs textBox1, textBox3 and textBox4 filled; button2 also needs a sentence in
        /// the first row.
        /// </summary>
        private void Sav_Chk()
        {
            if ((textBox1.Text != "") && (textBox3.Text != "") && (textBox4.Text != ""))
            {
                button1.Enabled = true;
                if (dataGridView3[1, 0].Value != null) button2.Enabled = true;
                else button2.Enabled = false;
            }
            else
            {
                button1.Enabled = false;
                button2.Enabled = false;
            }
        }

        // フォーム移動関係

        private void Detail2Click()
        {
            // Nothing happens while a load holds First_Flg at 1.
            if (First_Flg != 1)
            {
                Ctrl_Flg = 2;
                // An empty title in the last row of dataGridView2 opens the editor as a new set;
                // otherwise the current row is loaded.
                if (dataGridView2[1, dataGridView2.RowCount - 1].Value.ToString() == "") New_Flg = 1;
                else New_Flg = 0;

                Data_Set();
                Gmn_Clr();
            }
        }

        /// <summary>
        /// Leaves the editor for the list. When saving is possible, the user is asked first: Yes
        /// saves and leaves, No leaves without saving, and Cancel stays in the editor with nothing
        /// changed.
        /// </summary>
        private void Rtn_T()
        {
            // S_Chk_Flg 4 shows Shar_Msg's message before anything else.
            if (S_Chk_Flg == 4) Shar_Msg();
        	DialogResult result;
            if (button1.Enabled == true)
            {
                result = MessageBox.Show("データが変更されているかもしれません。登録しますか？", "選択",
                                          MessageBoxButtons.YesNoCancel,
                                          MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    Dat_Wrt();
                    SG3_UnLock();
                    Ctrl_Flg = 1;
                    Gmn_Clr();
                }
                if (result == DialogResult.No)
                {
                    SG3_UnLock();
                    Ctrl_Flg = 1;
                    Gmn_Clr();
                }
            }
            else
            {
                SG3_UnLock();
                Ctrl_Flg = 1;
                Gmn_Clr();
            }

        }

        /// <summary>
        /// Disables every editing control, so a set with a print date can only be viewed;
        /// SG3_UnLock, run on the way back to the list, undoes it.
        /// </summary>
        private void SG3_Lock()
        {
            button1.Enabled = false;
            button2.Enabled = false;
            button4.Enabled = false;
            button5.Enabled = false;
            textBox1.Enabled = false;
            textBox2.Enabled = false;
            textBox4.Enabled = false;
            numericUpDown1.Enabled = false;
            numericUpDown1.BackColor = System.Drawing.SystemColors.Control;
            textBox3.Enabled = false;
            comboBox1.Enabled = false;
            comboBox2.Enabled = false;
            checkBox1.Enabled = false;
            checkBox2.Enabled = false;
            checkBox3.Enabled = false;
            dataGridView3.Enabled = false;
        }


        /// <summary>
        /// Re-enables the editor, but checkBox2 only for the third or a later layout in comboBox2,
        /// and checkBox3 only for a paper whose name contains 縦.
        /// </summary>
        private void SG3_UnLock()
        {
            button1.Enabled = true;
            button2.Enabled = true;
            button4.Enabled = true;
            button5.Enabled = true;
            textBox1.Enabled = true;
            textBox2.Enabled = true;
            numericUpDown1.Enabled = true;
            numericUpDown1.BackColor = System.Drawing.SystemColors.Window;
            textBox3.Enabled = true;
            textBox4.Enabled = true;
            comboBox1.Enabled = true;
            comboBox2.Enabled = true;
            checkBox1.Enabled = true;
            if (comboBox2.SelectedIndex >= 2) checkBox2.Enabled = true;
            else checkBox2.Enabled = false;
            if (PaperSz.IndexOf("縦") >= 0) checkBox3.Enabled = true;
            else checkBox3.Enabled = false;
            dataGridView3.Enabled = true;
        }

        // コピー・削除関係

        private void New1Click()
        {
            M_New();
        }

        private void New2Click()
        {
            M_New();
        }

        private void M_New()
        {
            // Remembers the current row in Cu_Row when the list has rows, then opens the editor
            // for a new set.
            if (dataGridView2.RowCount > 0) Cu_Row = dataGridView2.CurrentRow.Index;
            Ctrl_Flg = 2;
            New_Flg = 1;
            Data_Set();
            Gmn_Clr();
        }

        private void M_Copy()
        {
            // The copy takes the next number, padded to three digits: with Max_ID at 7 the new
            // file is mon_a008.knj. File.Copy throws if that name already exists.
            Max_ID++;
            ID_Name = MyData + "\\" + Dir_Name + "\\mon_a" + Max_ID.ToString().PadLeft(3, '0') + ".knj";
            var Txt = MyData + "\\" + Dir_Name + "\\" + dataGridView2[9, dataGridView2.CurrentRow.Index].Value.ToString();
            System.IO.File.Copy(Txt, ID_Name);
            dataGridView2.RowCount = dataGridView2.RowCount + 1;
            // Columns 1 to 7 are copied to the new row; column 8 and the print date in column 10
            // are not.
            for (int i = 1; i <= 7; i++) dataGridView2[i, dataGridView2.RowCount - 1].Value = dataGridView2[i, dataGridView2.CurrentRow.Index].Value;
            dataGridView2[9, dataGridView2.RowCount - 1].Value = "\\mon_a" + Max_ID.ToString().PadLeft(3, '0') + ".knj";
            // The copy becomes the current row, and PDate_Del drops the date from its file and
            // column 10.
            dataGridView2.CurrentCell = dataGridView2[1, dataGridView2.RowCount - 1];
            PDate_Del();
            Grid2Num();
        }

        // 日付削除

        private void PDate_Del()
        {
            // Rewrites the current row's set file without its print date. The original is
            // overwritten while it is read back from a copy in Temp999.prn, and the copy is
            // deleted afterwards.
            string Txt = MyData + "\\" + Dir_Name + "\\" + dataGridView2[9, dataGridView2.CurrentRow.Index].Value.ToString();
            string T;
            int i;
            StreamReader bs;
            StreamWriter bw;
            string WorkPath = MyData + "\\" + Dir_Name + "\\Temp999.prn";

            // The copy lets the same file be read and rewritten; true overwrites a copy left from
            // before.
            System.IO.File.Copy(Txt, WorkPath, true);

            // 指定ファイルの読込みと書込み
            bs = new StreamReader(WorkPath, Encoding.GetEncoding("Shift_JIS"));
            bw = new StreamWriter(Txt, false, Encoding.GetEncoding("Shift_JIS"));
            i = 0;
            while ((T = bs.ReadLine()) != null)
            {
                i++;
                // Line 5 holds the print date in quotes. It is cut to its first three characters,
                // and "000" pads short values so Substring(0, 3) cannot throw. For example, "1"
                // becomes "100", and "" becomes "000".
                if (i == 5)
                {
                    T = T.Replace("\"", "");
                    T = T + "000";
                    T = "\"" + T.Substring(0, 3) + "\"";
                }
                bw.WriteLine(T);
            }
            bw.Close();
            bs.Close();
            System.IO.File.Delete(WorkPath);
            // Column 10 is cleared to match the rewritten file.
            dataGridView2[10, dataGridView2.CurrentRow.Index].Value = "";
        }

        // ファイル関係

        /// <summary>
        /// Lists the open group's set files (mon_aNNN.knj) in dataGridView2 and keeps the highest
        /// NNN in Max_ID. Line 5 of a file is the three flags followed by the print date.
        /// </summary>
        private void Mondai_Get()
        {
            string[] T;
            string Rec;
            int i, j;

            dataGridView2.RowCount = 0;
            Max_ID = 0;
            if (Dir_Name != "")
            {
                string[] Fls = Directory.GetFiles(MyData + "\\" + Dir_Name, "mon_a*.knj");
                // Ordinal order puts the files in number order because the numbers are
                // zero-padded: mon_a002 comes before mon_a010.
                Array.Sort(Fls, StringComparer.Ordinal);
                foreach (string Fl in Fls)
                {
                    T = File.ReadAllLines(Fl, Encoding.GetEncoding("Shift_JIS"));
                    dataGridView2.RowCount = dataGridView2.RowCount + 1;
                    i = dataGridView2.RowCount - 1;
                    for (j = 1; j <= 8; j++) dataGridView2[j, i].Value = T[j - 1].Replace("\"", "");
                    Rec = dataGridView2[5, i].Value.ToString();
                    // Column 5 keeps the three flags, and column 10 gets anything after them, the
                    // print date.
                    if (Rec.Length > 3)
                    {
                        dataGridView2[5, i].Value = Rec.Substring(0, 3);
                        dataGridView2[10, i].Value = Rec.Substring(3);
                    }
                    else dataGridView2[10, i].Value = "";
                    dataGridView2[9, i].Value = "\\" + Path.GetFileName(Fl);
                    // The three digits after "mon_a" give the file number: mon_a012.knj gives 12,
                    // which becomes Max_ID if it is the highest.
                    j = System.Convert.ToInt32(Path.GetFileName(Fl).Substring(5, 3));
                    if (j > Max_ID) Max_ID = j;
                }
            }
            Grid2Num();
        }

        /// <summary>
        /// Saves the set in the editor, one quoted Shift_JIS value a line: the eight header values
        /// (line 5 the three flags and the print date), then each question's sentence and readings.
        /// A new set gets the next file name and a new dataGridView2 row.
        /// </summary>
        private void Dat_Wrt()
        {
            int i, R;
            StreamWriter bw;

            // A new set gets file number Max_ID + 1 and a row of its own, which becomes current so
            // the lines below fill it. New_Flg is cleared so the next save overwrites the same
            // file.
            if (New_Flg == 1)
            {
                Max_ID++;
                dataGridView2.RowCount = dataGridView2.RowCount + 1;
                R = dataGridView2.RowCount - 1;
                dataGridView2[9, R].Value = "\\mon_a" + Max_ID.ToString().PadLeft(3, '0') + ".knj";
                dataGridView2.CurrentCell = dataGridView2[1, R];
                Grid2Num();
                New_Flg = 0;
            }
            R = dataGridView2.CurrentRow.Index;
            dataGridView2[1, R].Value = textBox1.Text;
            dataGridView2[2, R].Value = textBox2.Text;
            dataGridView2[3, R].Value = comboBox1.Text;
            dataGridView2[4, R].Value = comboBox2.Text;
            // The three checkboxes become a flag string such as "101" for boxes 1 and 3.
            dataGridView2[5, R].Value = (checkBox1.Checked ? "1" : "0") + (checkBox2.Checked ? "1" : "0") + (checkBox3.Checked ? "1" : "0");
            dataGridView2[6, R].Value = numericUpDown1.Value.ToString();
            dataGridView2[7, R].Value = textBox3.Text;
            dataGridView2[8, R].Value = textBox4.Text;
            dataGridView2[10, R].Value = P_Date;
            ID_Name = MyData + "\\" + Dir_Name + "\\" + dataGridView2[9, R].Value.ToString();
            bw = new StreamWriter(ID_Name, false, Encoding.GetEncoding("Shift_JIS"));
            for (i = 1; i <= 8; i++)
            {
                if (i == 5) bw.WriteLine("\"" + dataGridView2[5, R].Value.ToString() + P_Date + "\"");
                else bw.WriteLine("\"" + dataGridView2[i, R].Value.ToString() + "\"");
            }
            // The last grid row is the entry row and is not written.
            for (i = 0; i <= dataGridView3.RowCount - 2; i++)
            {
                bw.WriteLine("\"" + dataGridView3[1, i].Value + "\"");
                bw.WriteLine("\"" + dataGridView3[2, i].Value + "\"");
            }
            bw.Close();
        }

        // 問題に関する

        private void Mondai_G_Del()
        {
            // After confirmation, deletes the current row's file, then removes the selected rows
            // from the list and renumbers it.
            if (System.Windows.Forms.MessageBox.Show("削除して宜しいですか？", "選択", MessageBoxButtons.YesNo,
                                      MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string Txt = MyData + "\\" + Dir_Name + "\\" + dataGridView2[9, dataGridView2.CurrentRow.Index].Value.ToString();
                System.IO.File.Delete(Txt);
                New_Flg = 0;
                foreach (System.Windows.Forms.DataGridViewRow r in dataGridView2.SelectedRows)
                {
                    if (!r.IsNewRow)
                    {
                        dataGridView2.Rows.Remove(r);
                    }
                }
                Grid2Num();
                if (dataGridView2.RowCount > 0) this.ActiveControl = dataGridView2;
                else this.ActiveControl = button6;
            }
        }

        /// <summary>
        /// Lists the folders of MyData in dataGridView1 and opens the first of them, or none.
        /// </summary>
        private void Group_Get()
        {
            string[] Dirs = Directory.GetDirectories(MyData);
            Array.Sort(Dirs, StringComparer.Ordinal);
            dataGridView1.RowCount = 0;
            foreach (string D in Dirs)
            {
                dataGridView1.RowCount = dataGridView1.RowCount + 1;
                dataGridView1[1, dataGridView1.RowCount - 1].Value = Path.GetFileName(D);
            }
            Grid1Num();
            if (dataGridView1.RowCount > 0) Dir_Name = dataGridView1[1, 0].Value.ToString();
            else Dir_Name = "";
            button6.Enabled = (dataGridView1.RowCount > 0);
        }

        private void Group_Update()
        {
            // Opens the group of the current dataGridView1 row and lists its sets.
            Dir_Name = dataGridView1[1, dataGridView1.CurrentRow.Index].Value.ToString();
            Mondai_Get();
        }

        private void Group_G_Del()
        {
            // With S_Chk_Flg above 0, only a message is shown and nothing is deleted.
            if (S_Chk_Flg > 0) MessageBox.Show("       シェアウェア登録がされておりません。\r\n\r\nグループを削除したい場合は、登録をお願いします。");
            else
            {
                if (System.Windows.Forms.MessageBox.Show("削除して宜しいですか？", "選択",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    string Txt = MyData + "\\" + Dir_Name;
                    // The folder is deleted recursively with every set file in it; the list then
                    // opens the first remaining group.
                    System.IO.Directory.Delete(Txt, true);
                    New_Flg = 0;
                    Group_Get();
                    Mondai_Get();
                    if (dataGridView1.RowCount > 0)
                    {
                        button6.Enabled = true;
                        if (dataGridView2.RowCount > 0) this.ActiveControl = dataGridView2;
                        else this.ActiveControl = button6;
                    }
                    else
                    {
                        button6.Enabled = false;
                        this.ActiveControl = button10;
                    }
                }
            }
        }

        // データ・グリッド関係

        private void Data_Set()
        {
            // First_Flg is held at 1 while the controls are filled, so that their handlers don't
            // lay out a half-loaded set; Gmn_Clr lays it out after.
            First_Flg = 1;
            textBox1.Text = "";
            textBox2.Text = "";
            textBox3.Text = "";
            textBox4.Text = "";
            string Rec1;

            // A new set starts from the Setting.ini defaults: paper D_Paper, textBox3 ToiD,
            // textBox4 Name_C, and the layout 標準.
            if (New_Flg == 1)
            {
                comboBox1.Text = D_Paper;
                textBox3.Text = ToiD;
                comboBox2.Text = "標準";
                First_Flg = 1;
                textBox4.Text = Name_C;
                First_Flg = 0;
            }
            else
            {
                textBox1.Text = dataGridView2[1, dataGridView2.CurrentRow.Index].Value.ToString();
                textBox2.Text = dataGridView2[2, dataGridView2.CurrentRow.Index].Value.ToString();
                comboBox1.Text = dataGridView2[3, dataGridView2.CurrentRow.Index].Value.ToString();
                textBox3.Text = dataGridView2[7, dataGridView2.CurrentRow.Index].Value.ToString();
                // Column 6 holds the zoom percent.
                numericUpDown1.Text = dataGridView2[6, dataGridView2.CurrentRow.Index].Value.ToString();
                if (dataGridView2[10, dataGridView2.CurrentRow.Index].Value != null)
                    P_Date = dataGridView2[10, dataGridView2.CurrentRow.Index].Value.ToString();
                // The flag string is read one character at a time, and a short string leaves the
                // later boxes unchecked, so "1" checks box 1 only.
                Rec1 = dataGridView2[5, dataGridView2.CurrentRow.Index].Value.ToString();
                if (Rec1.Substring(0, 1) == "1") checkBox1.Checked = true;
                else checkBox1.Checked = false;
                if (Rec1.Length < 2) checkBox2.Checked = false;
                else
                {
                    if (Rec1.Substring(1, 1) == "1") checkBox2.Checked = true;
                    else checkBox2.Checked = false;
                }
                if (Rec1.Length < 3) checkBox3.Checked = false;
                else
                {
                    if (Rec1.Substring(2, 1) == "1") checkBox3.Checked = true;
                    else checkBox3.Checked = false;
                }
                // Column 4 holds the layout: "" and "0" map to 標準, "1" maps to ２段組, and any other
                // text is used as it stands.
                switch (dataGridView2[4, dataGridView2.CurrentRow.Index].Value.ToString())
                {
                    case "":
                    case "0":
                        comboBox2.Text = "標準";
                        break;
                    case "1":
                        comboBox2.Text = "２段組";
                        break;
                    default:
                        comboBox2.Text = dataGridView2[4, dataGridView2.CurrentRow.Index].Value.ToString();
                        break;
                }
                if (dataGridView2[8, dataGridView2.CurrentRow.Index].Value != null)
                    Name_Txt = dataGridView2[8, dataGridView2.CurrentRow.Index].Value.ToString();
                // An empty name falls back to Name_C from Setting.ini.
                if (Name_Txt == "") Name_Txt = Name_C;
                textBox4.Text = Name_Txt;
            }
            First_Flg = 0;
        }

        /// <summary>
        /// Numbers column 0 from 1; it is run after rows are added or removed.
        /// </summary>
        private void Grid1Num() // 番号表示
        {
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                dataGridView1[0, i].Value = (i + 1).ToString();
            }
        }

        private void Grid2Num() // 番号表示
        {
            for (int i = 0; i < dataGridView2.RowCount; i++)
            {
                dataGridView2[0, i].Value = (i + 1).ToString();
            }
        }

        private void Grid3Num() // 番号表示
        {
            for (int i = 0; i < dataGridView3.RowCount; i++)
            {
                dataGridView3[0, i].Value = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Writes the running total of question counts (column 5) into column 3, skipping the entry
        /// row: counts 2, 1, 3 give 2, 3, 6. An empty count adds 0.
        /// </summary>
        private void Ruikei_Get()
        {
            int i, j;
            int Rui = 0;

            for (i = 0; i <= dataGridView3.RowCount - 2; i++)
            {
                if (dataGridView3[5, i].Value == null) j = 0;
                else j = System.Convert.ToInt32(dataGridView3[5, i].Value);
                Rui = Rui + j;
                dataGridView3[3, i].Value = Rui;
            }
        }

        // その他

        private void fontOut(Graphics Pic, int x, int y, Single Rad, int XPos, int YPos, long F_Col,
                            string Txt, System.Drawing.Font n_font, byte Rot)
        {
            // Draws Txt at (x, y). XPos and YPos pick near, center or far alignment (0, 1, 2), a
            // non-zero Rad sets vertical text, and Rot 1 rotates 90 degrees about (x, y). Only a
            // red F_Col gives red text; every other value draws black.
            StringFormat face = new StringFormat();
            Brush c = Brushes.Black;

            if (F_Col == Color.Red.ToArgb()) c = Brushes.Red;

            switch (XPos)
            {
                case 0:
                    face.Alignment = StringAlignment.Near;
                    break;
                case 1:
                    face.Alignment = StringAlignment.Center;
                    break;
                case 2:
                    face.Alignment = StringAlignment.Far;
                    break;
            }
            switch (YPos)
            {
                case 0:
                    face.LineAlignment = StringAlignment.Near;
                    break;
                case 1:
                    face.LineAlignment = StringAlignment.Center;
                    break;
                case 2:
                    face.LineAlignment = StringAlignment.Far;
                    break;
            }
            if (Rad == 0)
            {
                face.FormatFlags = StringFormatFlags.NoWrap;
            }
            else
            {
                face.FormatFlags = StringFormatFlags.DirectionVertical;
            }
            if (Rot != 1) Pic.DrawString(Txt, n_font, c, x, y, face);
            else
            {
                Pic.TranslateTransform(x, y);
                Pic.RotateTransform(90);
                Pic.DrawString(Txt, n_font, c, 0, 0, face);
            }
            // The transform is reset after every call, which also clears any transform the caller
            // had set on Pic.
            Pic.ResetTransform();
            face.Dispose();
        }
    }
}
