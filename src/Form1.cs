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
        /// <summary>
        /// Validates one edited cell of the question grid. Column 1 holds the sentence with up to
        /// three bracketed questions; column 2 holds the readings split by slashes. Returns false
        /// and leaves a message in label9 when the markup is rejected; the cell is rewritten only
        /// on success.
        /// </summary>
        public bool Dat_Chk_S(string Txt)
        {
            int[] C = new int[4];
            int[] P = new int[4];
            int[] C_ = new int[4];
            int[] P_ = new int[4];
            int[] A_ = new int[4];
            int[] B_ = new int[4];
            int[] C__ = new int[4];
            int[] P__ = new int[4];
            int[] A__ = new int[4];
            int[] B__ = new int[4];
            int[] Chk_C = new int[256];
            int[] Mon_Su = new int[8];
            int i, j, K;
            bool Nx = true;

            label9.Text = "";
            // -1 marks "no bracket found" for each of the three slots, so later checks can tell an
            // unused slot from position 0.
            for (i = 0; i <= 3; i++)
            {
                C_[i] = -1;
                C__[i] = -1;
            }
            switch (Sav_Col)
            {
                case 1:	// 1つめ
                    // Full-width brackets are folded to ASCII first, so both widths count as the
                    // same markup and the normalized text is what gets stored.
                    Txt = Txt.Replace("（", "(");
                    Txt = Txt.Replace("）", ")");
                    Txt = Txt.Replace("｛", "{");
                    Txt = Txt.Replace("｝", "}");
                    Txt = Txt.Replace("＜", "<");
                    Txt = Txt.Replace("＞", ">");
                    // Slots are filled in order 1, 2, 3, each search starting one past the
                    // previous opening bracket. Slot 0 is only a probe: finding a fourth opening
                    // bracket rejects the text.
                    i = 1;
                    P[i] = Txt.IndexOf('(', 0);
                    P_[i] = Txt.IndexOf('{', 0);
                    A_[i] = Txt.IndexOf('<', 0);
                    if ((P[i] >= 0) | (P_[i] >= 0) | (A_[i] >= 0))
                    {
                        // C holds the kind of the earliest opening bracket: 1 for "(", 2 for "{",
                        // 3 for "<". C_ holds its position.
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
                    // The closing brackets are found the same way, giving the kind in P__ and the
                    // position in C__, so the pairs can be matched by index.
                    i = 1;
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
                    // Each pair needs at least one character between its brackets. For "(" at 2
                    // and ")" at 3, 3 <= 2+1 rejects the empty pair.
                    if (C__[1] <= C_[1] + 1)
                    {
                        label9.Text = "かっこ の指定が不正です。";
                        Nx = false;
                    }
                    else
                    {
                        if (C_[2] >= 0)
                        {
                            // A pair must close before the next one opens and must not be empty.
                            // This rules out nesting such as "(a{b)c}".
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
                        // Each pair must close with the kind it opened with. For example, "("
                        // closed by "}" is rejected.
                        if ((C[1] != P__[1]) | (C[2] != P__[2]) | (C[3] != P__[3]))
                        {
                            label9.Text = "かっこ の指定が不正です。";
                            Nx = false;
                        }
                        else
                        {
                            label9.Text = "";
                            Mondai_Su = 0;
                            // A "(" pair counts each enclosed character as one question. A "{" or
                            // "<" pair counts as a single question whatever its length. For
                            // "(漢字){かな}", 2 + 1 = 3.
                            for (i = 1; i <= 3; i++)
                            {
                                if (C[i] == 1) Mondai_Su = Mondai_Su + C__[i] - C_[i] - 1;
                                if (C[i] > 1) Mondai_Su++;
                            }
                            for (i = 1; i <= 7; i++) Mon_Su[i] = 0;

                            dataGridView3[Sav_Col, Sav_Row].Value = Txt;
                            dataGridView3[5, Sav_Row].Value = Mondai_Su.ToString();
                            dataGridView3[6, Sav_Row].Value = Txt.Substring(C_[1] + 1, C__[1] - C_[1] - 1);
                            // Mon_Su[1..7] alternates between plain-text runs (odd indexes) and
                            // bracket runs (even indexes). Mon_Su[1] is the text before the first
                            // bracket, whose length equals the position of "(".
                            Mon_Su[1] = C_[1];
                            // A "{" pair is sized as 3 cells whatever its contents. Other kinds
                            // use their character count.
                            if (C[1] == 2) Mon_Su[2] = 3; else Mon_Su[2] = C__[1] - C_[1] - 1;
                            if (C_[2] == -1)
                            {
                                dataGridView3[7, Sav_Row].Value = "";
                                // With only one pair, everything after it goes into Mon_Su[3], and
                                // slots 4 to 7 stay 0.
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
                            // K is the row length in cells, with bracket runs doubled. For
                            // example, text 2, bracket 3 and text 1 give 2 + 6 + 1 = 9, stored in
                            // column 9.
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
                            // The bracket kinds go into columns 19 to 21 for later use in layout
                            // and drawing.
                            for (i = 1; i <= 3; i++) dataGridView3[i + 18, Sav_Row].Value = C[i].ToString();
                        }
                    }
                    break;
                case 2:	// 2つめ
                       // '数が合っているかチェック
                    for (i = 0; i < 7; i++) Chk_C[i] = -1;
                    // The slash count is checked against the question total that the column-1
                    // check stored in column 5. That check must therefore run first.
                    j = System.Convert.ToInt32(dataGridView3[5, Sav_Row].Value);    // 問題数 
                    Txt = Txt.Replace("／", "/");
                    // For j questions, j-1 slashes are expected in Chk_C[1..j-1]. On the last pass
                    // the search result goes into Chk_C[0], so a j-th slash lands there and flags
                    // an extra one.
                    for (i = 1; i <= j; i++)
                    {
                        // 最後のみ
                        if (i == j) Chk_C[0] = Txt.IndexOf('/', Chk_C[i - 1] + 1);
                        else Chk_C[i] = Txt.IndexOf('/', Chk_C[i - 1] + 1);
                    }
                    // 最後以外に最後の位置があるならば
                    if (Chk_C[0] > 0)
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
                        for (i = 1; i <= j - 1; i++)
                        {
                            // ２つの / の間（１文字分）に文字がないとエラー
                            if (Chk_C[i] <= Chk_C[i - 1] + 1)
                            {
                                label9.Text = "/ / の間に文字がありません。";
                                Nx = false; break;
                            }
                        }
                        // A trailing slash would leave an empty last reading. Chk_C[j-1] >= 0
                        // skips the j = 1 case, where Chk_C[0] stays at -1.
                        if ((Chk_C[j - 1] >= 0) && (Txt.Length - 1 == Chk_C[j - 1]))
                        {
                            label9.Text = "最後が / になっています。";
                            Nx = false;
                        }
                    }
                    break;
            }
            if (Nx == true) dataGridView3[Sav_Col, Sav_Row].Value = Txt;
            return Nx;
        }

        /// <summary>
        /// Picks the smallest non-negative of three positions and returns which one it was (1, 2 or
        /// 3), or 0 when all three are -1. On a tie the earlier argument wins.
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
        /// Lays the questions out into lines (column 17) and their place within the line (column
        /// 18). This is done by adding up the rendered length of each row against the paper length.
        /// </summary>
        private void Gyo_Get()
        {
            int i, j, k, l, m;
            double Gyo_L;
            int[] Su1 = new int[7];
            double R_G;
            double Gyo_X;
            string Txt;

            // The numericUpDown value is a percentage. At 100 the base font size is used as it is.
            F_Size_B = F_Size * (double)(numericUpDown1.Value / 100);
            R_G = 0;
            m = 1;
            l = 1;
            // Checkbox 3 takes Kgr_LX off the usable length before any row is placed.
            if (checkBox3.Checked) Gyo_X = P_Tate - Kgr_LX;
            else Gyo_X = P_Tate;

            if ((dataGridView3.RowCount > 1) | (dataGridView3[1, 0].Value != null))
            {
                // RowCount - 2 skips the grid's trailing new-entry row.
                for (i = 0; i <= dataGridView3.RowCount - 2; i++)
                {
                    Gyo_L = 0;
                    Txt = dataGridView3[1, i].Value.ToString();
                    for (k = 0; k <= 6; k++)
                    {
                        if (dataGridView3[k + 10, i].Value == null) Su1[k] = 0;
                        else Su1[k] = System.Convert.ToInt32(dataGridView3[k + 10, i].Value);
                    }

                    // Checkbox 1 adds 0.7 of a character plus a quarter gap in front of every row.
                    if (checkBox1.Checked) Gyo_L = Gyo_L + (F_Size_B * 0.7) + (F_Size_B / 4);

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
                                // Bracket runs take double width, matching the doubled K in
                                // Dat_Chk_S. A quarter-character gap follows when more text comes
                                // after them.
                                Gyo_L = Gyo_L + (F_Size_B * Su1[j] * 2);
                                if (Su1[j + 1] > 0) Gyo_L = Gyo_L + F_Size_B / 4;
                                break;
                        }
                    }
                    R_G = R_G + Gyo_L;
                    // Four characters of margin are kept at the end of the line. When a row would
                    // overrun it, it starts line m+1 at position 1, and the running length
                    // restarts with this row.
                    if (Gyo_X - (F_Size_B * 4) < R_G)
                    {
                        m++;
                        l = 1;
                        R_G = Gyo_L;
                    }
                    dataGridView3[17, i].Value = m;
                    dataGridView3[18, i].Value = l;

                    // Row spacing is measured in characters. A row ending in "。" gets 0.2, others
                    // 0.7, plus 0.3 with checkbox 1 or 0.1 without. Txt must not be empty here, or
                    // Substring throws.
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
            // Resets the editor to one empty row, numbered 1, at 100% scale.
            Sav_Col = 1;
            Sav_Row = 0;
            numericUpDown1.Value = 100;
            F_Size_B = F_Size * (double)(numericUpDown1.Value / 100);
            textBox5.Text = "";
            // Setting RowCount to 0 first clears every existing row before the single fresh row is
            // made.
            dataGridView3.RowCount = 0;
            dataGridView3.RowCount = 1;
            dataGridView3[0, 0].Value = "1";
            dataGridView3.CurrentCell = dataGridView3[1, 0];
            Mondai_Dsp();
            textBox1.Focus();
        }

        private void Sav_Chk()
        {
            // Saving needs all three text boxes filled. The second button also needs a first
            // question to be present.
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
            if (First_Flg != 1)
            {
                Ctrl_Flg = 2;
                // An empty column 1 in the grid's last row is treated as a new entry.
                if (dataGridView2[1, dataGridView2.RowCount - 1].Value.ToString() == "") New_Flg = 1;
                else New_Flg = 0;

                Data_Set();
                Gmn_Clr();
            }
        }

        private void Rtn_T()
        {
            // The Yes and No answers both unlock the editor and clear the screen. Cancel leaves
            // everything as it is.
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
            // Checkbox 2 is enabled only for the third layout choice and later ones. Checkbox 3 is
            // enabled only when the paper name contains "縦".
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
            if (dataGridView2.RowCount > 0) Cu_Row = dataGridView2.CurrentRow.Index;
            Ctrl_Flg = 2;
            New_Flg = 1;
            Data_Set();
            Gmn_Clr();
        }

        private void M_Copy()
        {
            // The copy gets the next id, padded to three digits. For example, id 7 becomes
            // mon_a007.knj. File.Copy throws if that name already exists.
            Max_ID++;
            ID_Name = MyData + "\\" + Dir_Name + "\\mon_a" + Max_ID.ToString().PadLeft(3, '0') + ".knj";
            var Txt = MyData + "\\" + Dir_Name + "\\" + dataGridView2[9, dataGridView2.CurrentRow.Index].Value.ToString();
            System.IO.File.Copy(Txt, ID_Name);
            dataGridView2.RowCount = dataGridView2.RowCount + 1;
            // Columns 1 to 7 are copied to the new row. The print date in column 10 is not carried
            // over.
            for (int i = 1; i <= 7; i++) dataGridView2[i, dataGridView2.RowCount - 1].Value = dataGridView2[i, dataGridView2.CurrentRow.Index].Value;
            dataGridView2[9, dataGridView2.RowCount - 1].Value = "\\mon_a" + Max_ID.ToString().PadLeft(3, '0') + ".knj";
            Grid2Num();
        }

        // 日付削除

        private void PDate_Del()
        {
            string Txt = MyData + "\\" + Dir_Name + "\\" + dataGridView2[9, dataGridView2.CurrentRow.Index].Value.ToString();
            string T;
            int i;
            StreamReader bs;
            StreamWriter bw;
            string WorkPath = MyData + "\\" + Dir_Name + "\\Temp999.prn";

            // The file is read back from a temporary copy, so the original can be overwritten line
            // by line in Shift_JIS.
            System.IO.File.Copy(Txt, WorkPath, true);

            // 指定ファイルの読込みと書込み
            bs = new StreamReader(WorkPath, Encoding.GetEncoding("Shift_JIS"));
            bw = new StreamWriter(Txt, false, Encoding.GetEncoding("Shift_JIS"));
            i = 0;
            while ((T = bs.ReadLine()) != null)
            {
                i++;
                // Line 5 holds the print date in quotes. It is cut to its first three characters,
                // and "00" pads short values so Substring(0, 3) cannot throw. For example, "1"
                // becomes "100".
                if (i == 5)
                {
                    T = T.Replace("\"", "");
                    T = T + "00";
                    T = "\"" + T.Substring(0, 3) + "\"";
                }
                bw.WriteLine(T);
            }
            bw.Close();
            bs.Close();
            System.IO.File.Delete(WorkPath);
            dataGridView2[10, dataGridView2.CurrentRow.Index].Value = "";
        }

        // 問題に関する

        private void Mondai_G_Del()
        {
            if (System.Windows.Forms.MessageBox.Show("削除して宜しいですか？", "選択", MessageBoxButtons.YesNo,
                                      MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string Txt = MyData + "\\" + Dir_Name + "\\" + dataGridView2[9, dataGridView2.CurrentRow.Index].Value.ToString();
                // Only the current row's file is deleted, but every selected row is taken out of
                // the grid.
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

        private void Group_G_Del()
        {
            // A nonzero S_Chk_Flg blocks deleting a group.
            if (S_Chk_Flg > 0) MessageBox.Show("       シェアウェア登録がされておりません。\r\n\r\nグループを削除したい場合は、登録をお願いします。");
            else
            {
                if (System.Windows.Forms.MessageBox.Show("削除して宜しいですか？", "選択",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    string Txt = MyData + "\\" + Dir_Name;
                    // The whole group folder is deleted recursively, and then the group and
                    // question lists are reloaded.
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
            textBox1.Text = "";
            textBox2.Text = "";
            textBox3.Text = "";
            textBox4.Text = "";
            string Rec1;

            if (New_Flg == 1)
            {
                comboBox1.Text = D_Paper;
                textBox3.Text = ToiD;
                comboBox2.Text = "標準";
                // First_Flg is held at 1 while textBox4 is set, and Detail2Click ignores clicks
                // while it is 1.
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
                numericUpDown1.Text = dataGridView2[6, dataGridView2.CurrentRow.Index].Value.ToString();
                if (dataGridView2[10, dataGridView2.CurrentRow.Index].Value != null)
                    P_Date = dataGridView2[10, dataGridView2.CurrentRow.Index].Value.ToString();
                Rec1 = dataGridView2[5, dataGridView2.CurrentRow.Index].Value.ToString();
                // Column 5 stores the three checkbox flags as characters "1"/other. A shorter
                // string means the later flags are off. An empty string makes Substring(0, 1)
                // throw.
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
                // Old values "" and "0" map to 標準, and "1" maps to ２段組. Any other value is used as
                // the layout name itself.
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
                // A row with no stored name falls back to Name_C.
                if (Name_Txt == "") Name_Txt = Name_C;
                textBox4.Text = Name_Txt;
            }
        }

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

        private void Ruikei_Get()
        {
            int i, j;
            int Rui = 0;

            // Column 3 gets the running total of questions up to and including each row.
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
            StringFormat face = new StringFormat();
            Brush c = Brushes.Black;

            // Only exact red is drawn in red. Every other colour is drawn in black.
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
            // Any nonzero Rad switches to vertical text, and horizontal text is kept to one line.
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
                // Rot 1 draws the text turned 90 degrees about (x, y). The transform is reset
                // afterwards either way, so later drawing is not rotated.
                Pic.TranslateTransform(x, y);
                Pic.RotateTransform(90);
                Pic.DrawString(Txt, n_font, c, 0, 0, face);
            }
            Pic.ResetTransform();
        }
    }
}
