/*
 * Lays out and prints one page of vertical text with answer boxes from the rows of dataGridView3,
 * and handles the form's buttons, grid clicks and edit box. Mondai_Prt is a PrintPage handler that
 * turns millimetre layout values into printer dots and makes two passes over the rows: the first
 * draws each row's characters and boxes, the second draws the slash-separated pieces of column 2
 * beside those boxes. Print_Sub sets Mondai_P to 1 and then 2 before each Mondai_Prt_M call, and
 * Mondai_Prt draws box answers and kind 3 readings only when Mondai_P is 2. Sav_Col and Sav_Row
 * form an edit cursor that the click, key, copy, delete and punctuation handlers share with
 * textBox5, which edits the cell they name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing.Printing;
using System.IO;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form
    {
        // The printer's device capabilities (off Windows, the stand-in in stubs/gdi32).
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Every layout value here is in millimetres and becomes device dots as value * dp_zoom +
        /// 0.5, truncated, which rounds to the nearest dot for non-negative values. Body x
        /// positions are P_Yoko - shift_x - Dx + w, so Dx is a distance from the right and a larger
        /// Dx moves left. Rows 0 to RowCount - 2 are printed, so the grid's last row never is.
        /// </summary>
        private void Mondai_Prt(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The HDC is held only long enough to read the capabilities and is released before any
            // drawing, because e.Graphics cannot draw while its HDC is out.
            IntPtr hdc = e.Graphics.GetHdc();

            // Indexes 1 to 7 hold the seven segment lengths of a row, read from columns 10 to 16,
            // and index 0 is unused. Odd segments count plain characters and even segments count
            // boxes.
            Int32[] yoko_bai_za = new Int32[8];
            // Only indexes 2, 4 and 6 are written, from the lengths of columns 6, 7 and 8, and
            // only when the matching box kind is 2.
            Int32[] kogaki_za = new Int32[7];     //2行:左の字が何字書くか？
            // Indexes 1 to 3 hold the box kind for segments 2, 4 and 6, read from columns 19 to
            // 21, so segment ii uses suji_za[ii / 2].
            Int32[] suji_za = new Int32[4];
            // yoko_sen[k] is the index of the first row after block k when the rows are split into
            // comboBox2.SelectedIndex stacked blocks.
            Int32[] yoko_sen = new Int32[6];
            int iCnt, i, ii;
            double dp_zoom, dX, dY, W_X, W_Y;
            double w, h, w1, margin_x, margin_y, wmove;
            double shift_x, retsu_kan, Dx, Dy, Dx1, Dy1, side_inset, S_X, i_hyouji, kankaku, gyou_zengo_mod;

            int yoko_c, i_d, i_n, ii_n, yoko_sen_ct_set, cur_retsu, hyouji_ichi;
            int pen_w, color, answer_color;
            byte lngFontDirection;

            float angle;

            string w_str, w_str1;
            System.Drawing.Point sp, ep, lp, rp;
            System.Drawing.Pen p1;

            // Index 90 is LOGPIXELSY, in dots per inch, so dividing by 25.4 gives dots per
            // millimetre. At 600 dpi dp_zoom is about 23.62, and 10 mm becomes (int)(236.2 + 0.5)
            // = 236 dots.
            dp_zoom = GetDeviceCaps(hdc, 90) / 25.4;

            // Index 112 is PHYSICALOFFSETX and 113 is PHYSICALOFFSETY: the unprintable margin, in
            // device dots. Index 8 is HORZRES: the printable width, in dots.
            margin_x = GetDeviceCaps(hdc, 112);
            margin_y = GetDeviceCaps(hdc, 113);
            w1 = GetDeviceCaps(hdc, 8);
            e.Graphics.ReleaseHdc();

            // Pixel units make the e.Graphics coordinates equal to the device dots computed below.
            e.Graphics.PageUnit = GraphicsUnit.Pixel;

            i_d = 0;
            cur_retsu = 0;
            retsu_kan = 0;
            Dx = 0;
            Dy = 0;
            shift_x = 0;
            wmove = 0;

            // w and h are Print_X and Print_Y less the unprintable margin in millimetres, and they
            // are added to every x and y below. A margin of 100 dots at 23.62 dots/mm takes off
            // about 4.2 mm.
            w = Print_X - margin_x / dp_zoom;
            h = Print_Y - margin_y / dp_zoom;

            // With checkBox3 on, wmove is the right edge of the printable area in millimetres. If
            // Toi_X lies beyond it, or failing that the name box's right edge, shift_x becomes the
            // overrun and is subtracted from most x positions so that edge falls on the printable
            // edge. Example: 4800 dots wide with 100 dots of offset at 23.62 dots/mm gives wmove ≈
            // 207.4, so Toi_X = 220 gives shift_x ≈ 12.6.
            if (checkBox3.Checked == true)
            {
                wmove = (w1 + margin_x) / dp_zoom;
                if (wmove < Toi_X)
                {
                    shift_x = Toi_X - wmove;
                }
                else
                {
                    if (wmove < Name_LX + Name_LW)
                    {
                        shift_x = Name_LX + Name_LW - wmove;
                    }
                }
            }

            // All lines and text use color. Only answer characters use answer_color, which is
            // black when Kaito_Color is "0" and red for any other value.
            color = System.Drawing.Color.Black.ToArgb();
            if (Kaito_Color == "0") // 解答色
                answer_color = System.Drawing.Color.Black.ToArgb();
            else
                answer_color = System.Drawing.Color.Red.ToArgb();

            // With checkBox3 on, the title and name are drawn unrotated. Otherwise they take the
            // vertical angle of the body text.
            if (checkBox3.Checked == true)
            {
                angle = 0;
            }
            else
            {
                // angle is passed straight to fontOut. In this method 0 is used for horizontal
                // labels (the school text, row numbers, the dash) and 270 for vertical body
                // characters.
                angle = 270;
            }


            // Font sizes are millimetres turned into whole pixel sizes with the same rounding as
            // the positions.
            System.Drawing.Font font = new System.Drawing.Font(Dai_F, (int)(Dai_S * dp_zoom + 0.5), GraphicsUnit.Pixel); // 大見出しのフォント
            dX = (Dai_X + w - shift_x) * dp_zoom + 0.5;
            dY = (Dai_Y + h) * dp_zoom + 0.5;
            fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 2, color, textBox1.Text, font, 0);

            font = new System.Drawing.Font(Name_F, (int)(Name_S * dp_zoom + 0.5), GraphicsUnit.Pixel); // 氏名のフォント
            dX = (Name_X + w - shift_x) * dp_zoom + 0.5;
            dY = (Name_Y + h) * dp_zoom + 0.5;
            fontOut(e.Graphics, (int)dX, (int)dY, angle, 2, 2, color, Name_Txt, font, 0);

            // The name box is drawn only for a positive line width. Here W_X, dX, W_Y and dY hold
            // x, y, width and height, in DrawRectangle's argument order.
            if (Name_LDW > 0)
            {
                W_X = (Name_LX + w - shift_x) * dp_zoom + 0.5;
                W_Y = Name_LW * dp_zoom + 0.5;
                dX = (Name_LY + h) * dp_zoom + 0.5;
                dY = Name_LH * dp_zoom + 0.5;
                pen_w = (int)(Name_LDW * dp_zoom + 0.5);
                p1 = new System.Drawing.Pen(System.Drawing.Color.Black, pen_w);
                e.Graphics.DrawRectangle(p1, (int)W_X, (int)dX, (int)W_Y, (int)dY);
            }

            // The Kgr line runs Kgr_LL millimetres from its start: across the page when checkBox3
            // is on, down the page otherwise.
            if (Kgr_LDW > 0)
            {
                W_X = (Kgr_LX + w - shift_x) * dp_zoom + 0.5;
                dX = (Kgr_LY + h) * dp_zoom + 0.5;
                W_Y = Kgr_LL * dp_zoom + 0.5;
                sp = new System.Drawing.Point((int)W_X, (int)dX);
                if (checkBox3.Checked == true)
                {
                    ep = new System.Drawing.Point((int)(W_X + W_Y), (int)dX);
                }
                else
                {
                    ep = new System.Drawing.Point((int)W_X, (int)(dX + W_Y));
                }

                pen_w = (int)(Kgr_LDW * dp_zoom + 0.5);
                p1 = new System.Drawing.Pen(System.Drawing.Color.Black, pen_w);
                e.Graphics.DrawLine(p1, sp, ep);
            }

            // These are divider lines between stacked blocks. With N = comboBox2.SelectedIndex, N
            // - 1 one-dot lines are drawn at equal steps S_X of the usable height, each F_Size
            // above the top that the row loop gives the next block. Example: P_Tate 270, F_Size
            // 10, N 3 and checkBox3 off give S_X = 250 / 3 ≈ 83.3, so lines fall at about 83.3 and
            // 166.7 mm plus h.
            if (Cnt_LDW > 0 && comboBox2.SelectedIndex >= 2)
            {
                if (checkBox2.Checked == true)
                {
                    W_X = (Cnt_LX + w) * dp_zoom + 0.5;
                    // The start x ignores shift_x, so here the shift shortens the line instead of
                    // moving it.
                    W_Y = (Cnt_LL - shift_x) * dp_zoom + 0.5;
                    if (checkBox3.Checked == true)
                    {
                        S_X = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex;
                    }
                    else
                    {
                        S_X = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex;
                    }
                    for (i_d = 1; i_d <= comboBox2.SelectedIndex - 1; i_d = i_d + 1)
                    {
                        if (checkBox3.Checked == true)
                        {
                            dY = (S_X * i_d + Kgr_LY + h) * dp_zoom + 0.5;
                        }
                        else
                        {
                            dY = (S_X * i_d + h) * dp_zoom + 0.5;
                        }
                        sp = new System.Drawing.Point((int)W_X, (int)dY);
                        ep = new System.Drawing.Point((int)(W_X + W_Y), (int)dY);
                        p1 = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                        e.Graphics.DrawLine(p1, sp, ep);

                    }
                }
            }


            // Shisetsu is drawn unrotated and, unlike the other page items, without shift_x.
            font = new System.Drawing.Font(Shi_F, (int)(Shi_S * dp_zoom + 0.5), GraphicsUnit.Pixel); // 市のフォント
            angle = 0;

            dX = (Shi_X + w) * dp_zoom + 0.5;
            dY = (Shi_Y + h) * dp_zoom + 0.5;

            fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 0, color, Shisetsu, font, 0);

            font = new System.Drawing.Font(Toi_F, (int)(Toi_S * dp_zoom + 0.5), GraphicsUnit.Pixel); // 問題文のフォント
            angle = 270;
            // The question text at Toi_X is vertical whatever checkBox3 says, and Toi_X also
            // anchors the first body column below.
            dX = (Toi_X + w - shift_x) * dp_zoom + 0.5;
            dY = (Toi_Y + h) * dp_zoom + 0.5;
            fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 2, color, textBox3.Text, font, 0);

            font = new System.Drawing.Font(F_Name, (int)(F_Size * dp_zoom + 0.5), GraphicsUnit.Pixel); // 問題文のフォント



            // Layout is prepared only when the first row has text in column 1. Otherwise Dx, Dy
            // and retsu_kan stay 0.
            if (dataGridView3[1, 0].Value != null)
            {
                if (comboBox2.SelectedIndex > 0)
                {
                    // In block mode the RowCount - 1 rows are split into N blocks, the first rows
                    // % N blocks getting one extra row, and each row becomes one column. Example:
                    // 10 rows and N 3 give i_d 3 and i_n 1, so the blocks hold 4, 3 and 3 rows and
                    // yoko_sen[1..3] = 4, 7, 10.
                    i_d = (dataGridView3.RowCount - 1) / comboBox2.SelectedIndex;
                    i_n = (dataGridView3.RowCount - 1) % comboBox2.SelectedIndex;
                    for (iCnt = 1; iCnt <= comboBox2.SelectedIndex; iCnt = iCnt + 1)
                    {
                        if (i_n > 0 && iCnt <= i_n)
                        {
                            yoko_sen[iCnt] = i_d * iCnt + iCnt;
                        }
                        else
                        {
                            yoko_sen[iCnt] = i_d * iCnt + i_n;
                        }
                    }
                    // retsu_kan is the column pitch: the width left of the question column, less
                    // shift_x, divided by the row count of the largest block, so the largest block
                    // just fills it.
                    if (i_n == 0)
                    {
                        retsu_kan = (Toi_X - F_Size - F_Size_B - shift_x) / i_d;
                    }
                    else
                    {
                        retsu_kan = (Toi_X - F_Size - F_Size_B - shift_x) / (i_d + 1);
                    }
                    // This Dx places the first column 1.5 F_Size + F_Size_B to the left of Toi_X.
                    Dx = P_Yoko - Toi_X + F_Size * 1.5 + F_Size_B;
                }
                else
                {
                    // In free mode column 17 of the last data row gives the column count, and each
                    // row's own column 17 names the column it goes in.
                    retsu_kan = (Toi_X - F_Size - F_Size_B - shift_x) / (int)dataGridView3[17, dataGridView3.RowCount - 2].Value;
                    // cur_retsu remembers the column currently being filled. Starting it at 1 means
                    // the first row of column 1 keeps the Dx and Dy set just below.
                    cur_retsu = 1;
                    if (checkBox3.Checked == true)
                    {
                        Dy = Kgr_LY + F_Size;
                    }
                    else
                    {
                        Dy = F_Size * 2;
                    }
                    Dx = P_Yoko - Toi_X + F_Size * 1.5 + F_Size_B;
                }
            }

            // The first pass positions each row, then draws its characters and boxes.
            for (iCnt = 0; iCnt <= dataGridView3.RowCount - 2; iCnt++)
            {
                if (comboBox2.SelectedIndex > 0)
                {
                    yoko_sen_ct_set = 0;
                    // Block limits are scanned from the last down. The first limit the row has
                    // reached sets Dy to the top of the following block, and a row below every
                    // limit gets the first block's top. A row equal to a limit also resets Dx to
                    // the first column. Example with limits 4, 7, 10: row 5 passes 10 and 7, meets
                    // 4, and starts at block 2's top; row 7 equals 7, so Dx resets and Dy becomes
                    // block 3's top.
                    for (i_n = comboBox2.SelectedIndex; i_n >= 1; i_n--)
                    {
                        if (iCnt == yoko_sen[i_n])
                        {
                            Dx = P_Yoko - Toi_X + F_Size * 1.5 + F_Size_B;
                        }
                        if (iCnt + 1 > yoko_sen[i_n])
                        {
                            if (yoko_sen_ct_set == 0)
                            {
                                if (checkBox3.Checked == true)
                                {
                                    Dy = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex * i_n + Kgr_LY + F_Size;
                                }
                                else
                                {
                                    Dy = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex * i_n + F_Size;
                                }
                                yoko_sen_ct_set = 1;
                            }
                        }
                        else
                        {
                            if (checkBox3.Checked == true)
                            {
                                Dy = Kgr_LY + F_Size;
                            }
                            else
                            {
                                Dy = F_Size * 2;
                            }
                        }
                    }
                }
                else
                {
                    yoko_c = (int)dataGridView3[17, iCnt].Value;
                    // A new column number resets Dy to the top and moves Dx to that column. Rows
                    // with the same number continue down the same column after the gap added at
                    // the end of the previous row.
                    if (cur_retsu != yoko_c)
                    {
                        if (checkBox3.Checked == true)
                        {
                            Dy = Kgr_LY + F_Size;
                        }
                        else
                        {
                            Dy = F_Size * 2;
                        }
                        Dx = P_Yoko - Toi_X + F_Size * 1.5 + F_Size_B + retsu_kan * (yoko_c - 1);
                        cur_retsu = yoko_c;
                    }
                }

                // A null cell counts as 0, so that segment draws nothing.
                for (ii = 1; ii <= 7; ii++)
                {
                    if (dataGridView3[ii + 9, iCnt].Value == null)
                    {
                        yoko_bai_za[ii] = 0;
                    }
                    else
                    {
                        yoko_bai_za[ii] = System.Convert.ToInt32(dataGridView3[ii + 9, iCnt].Value);
                    }
                }

                for (ii = 1; ii <= 3; ii++)
                {
                    if (dataGridView3[ii + 18, iCnt].Value == null)
                    {
                        suji_za[ii] = 0;
                    }
                    else
                    {
                        suji_za[ii] = System.Convert.ToInt32(dataGridView3[ii + 18, iCnt].Value);
                    }
                    // For box kind 2, the number of small characters is the length of column ii +
                    // 5. w_str is only scratch here and is overwritten below.
                    if (suji_za[ii] == 2)//１０字１組式小書き
                    {
                        if (dataGridView3[ii + 5, iCnt].Value == null)
                        {
                            w_str = "";
                            kogaki_za[ii * 2] = 0;
                        }
                        else
                        {
                            w_str = dataGridView3[ii + 5, iCnt].Value.ToString();
                            kogaki_za[ii * 2] = w_str.Length;
                        }
                    }
                }

                // The row number label "(n)" is drawn unrotated at 0.7 size, and Dy then moves
                // past it plus a quarter-character gap. The second pass adds the same amount to
                // stay aligned.
                if (checkBox1.Checked == true)
                {
                    dX = (P_Yoko - shift_x - Dx - F_Size_B / 2 + w) * dp_zoom + 0.5;
                    dY = (Dy + h) * dp_zoom + 0.5;
                    font = new System.Drawing.Font(No_F, (int)(F_Size_B * 0.7 * dp_zoom + 0.5), GraphicsUnit.Pixel); // 1列目のフォント
                    angle = 0;
                    fontOut(e.Graphics, (int)dX, (int)dY, angle, 1, 0, color, "(" + (iCnt + 1).ToString() + ")", font, 0);
                    Dy = Dy + F_Size_B * 0.7 + F_Size_B / 4;
                    angle = 270;
                }
                font = new System.Drawing.Font(F_Name, (int)(F_Size_B * dp_zoom + 0.5), GraphicsUnit.Pixel); // 問題文のフォント
                // hyouji_ichi walks column 1's text. Each drawn or boxed character uses one
                // position, and one more is skipped after every odd segment and after every
                // non-empty box segment. Example: segment lengths 2, 1, 0 use characters 0 and 1,
                // skip 2, box 3, skip 4, then skip 5 after the empty segment 3.
                w_str = dataGridView3[1, iCnt].Value.ToString();
                hyouji_ichi = 0;
                // side_inset is already in dots (a third of a character) and is used only by box
                // kind 3.
                side_inset = (F_Size_B / 3) * dp_zoom + 0.5;


                for (ii = 1; ii <= 7; ii++)
                {
                    switch (ii)
                    {
                        case 1:
                        case 3:
                        case 5:
                        case 7://空白
                            for (ii_n = 0; ii_n < yoko_bai_za[ii]; ii_n++)
                            {
                                dX = (P_Yoko - shift_x - Dx + w) * dp_zoom + 0.5;
                                dY = (Dy + h) * dp_zoom + 0.5;
                                // A "－" is drawn horizontally (direction 1, angle 0) and shifted
                                // one character to the left, so that it lines up in vertical text.
                                if (w_str.Substring(hyouji_ichi, 1) == "－")
                                {
                                    dX = (P_Yoko - shift_x - Dx + w - F_Size_B) * dp_zoom + 0.5;
                                    lngFontDirection = 1;
                                    angle = 0;
                                }
                                else
                                {
                                    lngFontDirection = 0;
                                    angle = 270;
                                }
                                fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 2, color, w_str.Substring(hyouji_ichi, 1), font, lngFontDirection);
                                hyouji_ichi++;
                                Dy = Dy + F_Size_B;
                            }
                            angle = 270;
                            hyouji_ichi++;
                            // A quarter-character gap follows an odd segment when the next segment
                            // has content. For segment 1 the test is made on segment 1 itself.
                            if (ii < 7)
                            {
                                if (ii == 1)
                                {
                                    if (yoko_bai_za[1] > 0)
                                    {
                                        Dy = Dy + F_Size_B / 4;
                                    }
                                }
                                else
                                {
                                    if (yoko_bai_za[ii + 1] > 0)
                                    {
                                        Dy = Dy + F_Size_B / 4;
                                    }
                                }
                            }
                            break;
                        case 2:
                        case 4:
                        case 6://2行・十字１組（式）・3行
                            // Each box is S_X = 2 * F_Size_B wide in dots and spans from 1.5
                            // characters left of the text's x to half a character right of it. Dx1
                            // and Dy1 are its top-left corner in dots.
                            if (yoko_bai_za[ii] > 0)
                            {
                                Dx1 = (P_Yoko - shift_x - F_Size_B * 1.5 - Dx + w) * dp_zoom + 0.5;
                                S_X = F_Size_B * 2 * dp_zoom + 0.5;
                                Dy1 = (Dy + h) * dp_zoom + 0.5;

                                // Kinds 0 to 2 get this top edge. Kind 0 draws only this line and
                                // uses no characters except the separator skipped after the
                                // switch.
                                if (suji_za[ii / 2] < 3)//十字１組式
                                {
                                    sp = new System.Drawing.Point((int)Dx1, (int)Dy1);
                                    ep = new System.Drawing.Point((int)(Dx1 + S_X), (int)Dy1);//十字１組式上ｺﾗｲﾝ
                                    pen_w = (int)(Box_LDW * dp_zoom + 0.5);
                                    p1 = new System.Drawing.Pen(System.Drawing.Color.Black, pen_w);
                                    e.Graphics.DrawLine(p1, sp, ep);
                                }
                                //2行表示
                                //0:なし,1:枠有/解答欄,2:枠有/記述欄,3:式/解説欄
                                switch (suji_za[ii / 2])
                                {
                                    // Kind 1 stacks one square per count downward, each square's
                                    // top being the previous square's bottom. The answer character
                                    // sits half a character below the cell top and is drawn only
                                    // on the answer print, but its position in column 1 is used
                                    // either way so the later segments stay in step.
                                    case 1:
                                        for (ii_n = 0; ii_n < yoko_bai_za[ii]; ii_n++)
                                        {
                                            sp = new System.Drawing.Point((int)Dx1, (int)Dy1);
                                            ep = new System.Drawing.Point((int)Dx1, (int)(Dy1 + S_X));//十字１組式左ﾗｲﾝ
                                            lp = new System.Drawing.Point((int)(Dx1 + S_X), (int)(Dy1 + S_X));//十字１組式下ｺﾗｲﾝ
                                            rp = new System.Drawing.Point((int)(Dx1 + S_X), (int)Dy1);//十字１組式右ﾗｲﾝ
                                            pen_w = (int)(Box_LDW * dp_zoom + 0.5);
                                            p1 = new System.Drawing.Pen(System.Drawing.Color.Black, pen_w);
                                            e.Graphics.DrawLine(p1, sp, ep);
                                            e.Graphics.DrawLine(p1, ep, lp);
                                            e.Graphics.DrawLine(p1, lp, rp);
                                            if (ii_n == 0)
                                            {
                                                e.Graphics.DrawLine(p1, rp, sp);//十字１組式上ｺﾗｲﾝ
                                            }
                                            if (Mondai_P == 2)//問題か解答入力した時、色を変える
                                            {
                                                dX = (P_Yoko - shift_x - Dx + w) * dp_zoom + 0.5;
                                                dY = (Dy + F_Size_B / 2 + h) * dp_zoom + 0.5;
                                                fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 2, answer_color, w_str.Substring(hyouji_ichi, 1), font, 0);
                                            }
                                            hyouji_ichi++;
                                            Dy = Dy + F_Size_B * 2;
                                            Dy1 = (Dy + h) * dp_zoom + 0.5;
                                        }
                                        break;
                                    case 2:
                                        sp = new System.Drawing.Point((int)Dx1, (int)Dy1);
                                        ep = new System.Drawing.Point((int)Dx1, (int)(Dy1 + S_X * 3));//十字１組式左ﾗｲﾝ
                                        lp = new System.Drawing.Point((int)(Dx1 + S_X), (int)(Dy1 + S_X * 3));//十字１組式下ｺﾗｲﾝ
                                        rp = new System.Drawing.Point((int)(Dx1 + S_X), (int)Dy1);//十字１組式右ﾗｲﾝ
                                        pen_w = (int)(Box_LDW * dp_zoom + 0.5);
                                        p1 = new System.Drawing.Pen(System.Drawing.Color.Black, pen_w);
                                        e.Graphics.DrawLine(p1, sp, ep);
                                        e.Graphics.DrawLine(p1, ep, lp);
                                        e.Graphics.DrawLine(p1, lp, rp);
                                        e.Graphics.DrawLine(p1, rp, sp);//十字１組式上ｺﾗｲﾝ
                                        // Kind 2 is one box three cells tall whatever the count,
                                        // with kogaki_za[ii] characters spread evenly in it.
                                        // kankaku is the free space per character, and half of it
                                        // goes above the first. Example: F_Size_B 10 and 2
                                        // characters give kankaku (60 - 20) / 2 = 20 and tops at
                                        // Dy + 10 and Dy + 40, leaving 10 above, 20 between and 10
                                        // below.
                                        kankaku = (F_Size_B * 2 * 3 - F_Size_B * kogaki_za[ii]) / kogaki_za[ii];
                                        i_hyouji = Dy;
                                        for (i_n = 0; i_n < kogaki_za[ii]; i_n++)
                                        {
                                            if (i_n == 0)
                                            {
                                                i_hyouji = i_hyouji + kankaku / 2;
                                            }
                                            else
                                            {
                                                i_hyouji = i_hyouji + kankaku + F_Size_B;
                                            }
                                            if (Mondai_P == 2)//問題か解答入力した時、色を変える
                                            {
                                                dX = (P_Yoko - shift_x - Dx + w) * dp_zoom + 0.5;
                                                dY = (i_hyouji + h) * dp_zoom + 0.5;
                                                fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 2, answer_color, w_str.Substring(hyouji_ichi, 1), font, 0);
                                            }
                                            hyouji_ichi++;
                                        }
                                        // Dy moves by the fixed box height of six characters, not
                                        // by yoko_bai_za.
                                        Dy = Dy + F_Size_B * 2 * 3;
                                        break;
                                    case 3:
                                        // Kind 3 draws only one vertical line, inset by a third of
                                        // a character (side_inset), along the whole run of
                                        // yoko_bai_za cells.
                                        sp = new System.Drawing.Point((int)(Dx1 + S_X - side_inset), (int)Dy1);
                                        rp = new System.Drawing.Point((int)(Dx1 + S_X - side_inset), (int)(Dy1 + S_X * yoko_bai_za[ii]));
                                        pen_w = (int)(Box_LDW * dp_zoom + 0.5);
                                        p1 = new System.Drawing.Pen(System.Drawing.Color.Black, pen_w);
                                        e.Graphics.DrawLine(p1, sp, rp);
                                        for (ii_n = 0; ii_n < yoko_bai_za[ii]; ii_n++)
                                        {
                                            dX = (P_Yoko - shift_x - Dx + w) * dp_zoom + 0.5;
                                            dY = (Dy + F_Size_B / 2 + h) * dp_zoom + 0.5;
                                            fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 2, color, w_str.Substring(hyouji_ichi, 1), font, 0);
                                            hyouji_ichi++;
                                            Dy = Dy + F_Size_B * 2;
                                        }
                                        break;
                                }
                                // The separator after a box segment is skipped only when the
                                // segment is not empty. yoko_bai_za has 8 entries, so ii + 1 stays
                                // in range for ii = 6.
                                hyouji_ichi++;
                                if (yoko_bai_za[ii + 1] > 0)
                                {
                                    Dy = Dy + F_Size_B / 4;
                                }
                            }
                            break;
                    }
                }

                // In block mode each row moves one pitch left. In free mode the row stays in its
                // column and leaves a gap before the next one: 0.2 character after a row ending in
                // 。, 0.7 otherwise, plus 0.3 with row numbers or 0.1 without. For example, 。 with
                // row numbers gives 0.5 F_Size_B.
                if (comboBox2.SelectedIndex > 0)
                {
                    Dx = Dx + retsu_kan;
                }
                else
                {
                    if (w_str.Substring(w_str.Length - 1, 1) == "。")
                    {
                        gyou_zengo_mod = 0.2;
                    }
                    else
                    {
                        gyou_zengo_mod = 0.7;
                    }
                    if (checkBox1.Checked == true)
                    {
                        gyou_zengo_mod = gyou_zengo_mod + 0.3;
                    }
                    else
                    {
                        gyou_zengo_mod = gyou_zengo_mod + 0.1;
                    }
                    Dy = Dy + F_Size_B * gyou_zengo_mod;
                }
            }

            // The second pass prints the readings in a font 0.6 times F_Size_B. It replays the
            // first pass's positioning without drawing the body, so each reading lands beside its
            // box. Dx and Dy restart at the first column, and in free mode cur_retsu starts at 1
            // as in the first pass.
            font = new System.Drawing.Font(F_Name, (int)(F_Size_B / 2 * 1.2 * dp_zoom + 0.5), GraphicsUnit.Pixel);
            if (comboBox2.SelectedIndex == 0)
            {
                cur_retsu = 1;
            }
            if (checkBox3.Checked == true)
            {
                Dy = Kgr_LY + F_Size;
            }
            else
            {
                Dy = F_Size * 2;
            }
            Dx = P_Yoko - Toi_X + F_Size * 1.5 + F_Size_B;

            for (iCnt = 0; iCnt <= dataGridView3.RowCount - 2; iCnt++)
            {
                if (comboBox2.SelectedIndex > 0)
                {
                    yoko_sen_ct_set = 0;
                    for (i_n = comboBox2.SelectedIndex; i_n >= 1; i_n--)
                    {
                        if (iCnt == yoko_sen[i_n])
                        {
                            Dx = P_Yoko - Toi_X + F_Size * 1.5 + F_Size_B;
                        }
                        if (iCnt + 1 > yoko_sen[i_n])
                        {
                            if (yoko_sen_ct_set == 0)
                            {
                                if (checkBox3.Checked == true)
                                {
                                    Dy = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex * i_n + Kgr_LY + F_Size;
                                }
                                else
                                {
                                    Dy = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex * i_n + F_Size;
                                }
                                yoko_sen_ct_set = 1;
                            }
                        }
                        else
                        {
                            if (checkBox3.Checked == true)
                            {
                                Dy = Kgr_LY + F_Size;
                            }
                            else
                            {
                                Dy = F_Size * 2;
                            }
                        }
                    }
                }
                else
                {
                    // Unlike the first pass, a null column 17 is read here as 0, which places Dx
                    // one pitch right of the first column.
                    if (dataGridView3[17, iCnt].Value == null)
                    {
                        yoko_c = 0;
                    }
                    else
                    {
                        yoko_c = System.Convert.ToInt32(dataGridView3[17, iCnt].Value);
                    }
                    if (cur_retsu != yoko_c)
                    {
                        if (checkBox3.Checked == true)
                        {
                            Dy = Kgr_LY + F_Size;
                        }
                        else
                        {
                            Dy = F_Size * 2;
                        }
                        Dx = P_Yoko - Toi_X + F_Size * 1.5 + F_Size_B + retsu_kan * (yoko_c - 1);
                        cur_retsu = yoko_c;
                    }
                }

                for (ii = 1; ii <= 7; ii++)
                {
                    if (dataGridView3[ii + 9, iCnt].Value == null)
                    {
                        yoko_bai_za[ii] = 0;
                    }
                    else
                    {
                        yoko_bai_za[ii] = System.Convert.ToInt32(dataGridView3[ii + 9, iCnt].Value);
                    }
                }

                for (ii = 1; ii <= 3; ii++)
                {
                    if (dataGridView3[ii + 18, iCnt].Value == null)
                    {
                        suji_za[ii] = 0;
                    }
                    else
                    {
                        suji_za[ii] = System.Convert.ToInt32(dataGridView3[ii + 18, iCnt].Value);
                    }
                    if (suji_za[ii] == 2)//１０字１組式小書き
                    {
                        if (dataGridView3[ii + 5, iCnt].Value == null)
                        {
                            w_str = "";
                            kogaki_za[ii * 2] = 0;
                        }
                        else
                        {
                            w_str = dataGridView3[ii + 5, iCnt].Value.ToString();
                            kogaki_za[ii * 2] = w_str.Length;
                        }
                    }
                }

                // Only the height of the row number is skipped here, since the label was drawn in
                // the first pass.
                if (checkBox1.Checked == true)
                {
                    Dy = Dy + F_Size_B * 0.7 + F_Size_B / 4;
                }

                // w_position is where the next reading piece starts in w_str1. Math.Min keeps it
                // no larger than the length, so once the pieces run out each Substring returns an
                // empty string. angle is 270 all through this pass, because the first pass resets
                // it after every dash and label.
                w_str = dataGridView3[1, iCnt].Value.ToString();
                // Column 2 is split on "/", with one piece per box cell for kind 1 and one piece
                // per whole box for kinds 2 and 3. A row without readings, or with fewer pieces
                // than boxes, leaves the remaining boxes empty.
                w_str1 = System.Convert.ToString(dataGridView3[2, iCnt].Value);
                Int32 w_position = 0;
                Int32 taisu;

                for (ii = 1; ii <= 7; ii++)
                {
                    switch (ii)
                    {
                        case 1:
                        case 3:
                        case 5:
                        case 7://空白
                            // Odd segments only move Dy down one character per count, with the
                            // same quarter gaps as the first pass.
                            for (ii_n = 0; ii_n < yoko_bai_za[ii]; ii_n++)
                            {
                                Dy = Dy + F_Size_B;
                            }
                            if (ii < 7)
                            {
                                if (ii == 1)
                                {
                                    if (yoko_bai_za[1] > 0)
                                    {
                                        Dy = Dy + F_Size_B / 4;
                                    }
                                }
                                else
                                {
                                    if (yoko_bai_za[ii + 1] > 0)
                                    {
                                        Dy = Dy + F_Size_B / 4;
                                    }
                                }
                            }
                            break;
                        case 2:
                        case 4:
                        case 6://2行・十字１組（式）・3行
                            if (yoko_bai_za[ii] > 0)
                            {
                                switch (suji_za[ii / 2])
                                {
                                    case 1:
                                        // Kind 1 gives each cell one piece, drawn 1.15 characters
                                        // right of the body x (0.65 character beyond the box's
                                        // right edge) and one character below the cell top. An
                                        // empty piece still uses up its cell.
                                        for (ii_n = 0; ii_n < yoko_bai_za[ii]; ii_n++)
                                        {
                                            // IndexOf from w_position finds the end of the current
                                            // piece, and with no slash left the piece runs to the
                                            // end of the text.
                                            i = w_str1.IndexOf("/", w_position);
                                            if (i < 0) i = w_str1.Length;
                                            dX = (P_Yoko - shift_x - Dx + F_Size_B * 1.15 + w) * dp_zoom + 0.5;
                                            dY = (Dy + F_Size_B + h) * dp_zoom + 0.5;
                                            fontOut(e.Graphics, (int)dX, (int)dY, angle, 1, 2, color, w_str1.Substring(w_position, i - w_position), font, 0);
                                            Dy = Dy + F_Size_B * 2;
                                            w_position = System.Math.Min(i + 1, w_str1.Length);
                                        }
                                        break;
                                    case 2:
                                        // Kind 2 spreads the piece's characters, each half a
                                        // character tall, over the six-character box as the first
                                        // pass does. Example: F_Size_B 10 and 3 characters give
                                        // kankaku (60 - 15) / 3 = 15 and tops at Dy + 7.5, 27.5
                                        // and 47.5.
                                        i = w_str1.IndexOf("/", w_position);
                                        if (i < 0) i = w_str1.Length;
                                        taisu = i - w_position;
                                        kankaku = (F_Size_B * 2 * 3 - F_Size_B / 2 * taisu) / taisu;
                                        i_hyouji = Dy + kankaku / 2;
                                        for (i_n = w_position; i_n < i; i_n++)
                                        {
                                            dX = (P_Yoko - shift_x - Dx + F_Size_B * 1.15 + w) * dp_zoom + 0.5;
                                            dY = (i_hyouji + h) * dp_zoom + 0.5;
                                            fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 2, color, w_str1.Substring(i_n, 1), font, 0);
                                            i_hyouji = i_hyouji + kankaku + F_Size_B / 2;
                                        }
                                        Dy = Dy + F_Size_B * 2 * 3;
                                        w_position = System.Math.Min(i + 1, w_str1.Length);
                                        break;
                                    case 3:
                                        // Kind 3 spreads the piece over the whole box run, 2 *
                                        // yoko_bai_za characters tall, and draws it only on the
                                        // answer print, in the answer colour.
                                        i = w_str1.IndexOf("/", w_position);
                                        if (i < 0) i = w_str1.Length;
                                        taisu = i - w_position;
                                        kankaku = (F_Size_B * 2 * yoko_bai_za[ii] - F_Size_B / 2 * taisu) / taisu;
                                        i_hyouji = Dy + kankaku / 2;
                                        for (i_n = w_position; i_n < i; i_n++)
                                        {
                                            if (Mondai_P == 2)//問題か解答入力した時、色を変える
                                            {
                                                dX = (P_Yoko - shift_x - Dx + F_Size_B + w) * dp_zoom + 0.5;
                                                dY = (i_hyouji + h) * dp_zoom + 0.5;
                                                fontOut(e.Graphics, (int)dX, (int)dY, angle, 0, 2, answer_color, w_str1.Substring(i_n, 1), font, 0);
                                            }
                                            i_hyouji = i_hyouji + kankaku + F_Size_B / 2;
                                        }
                                        Dy = Dy + F_Size_B * 2 * yoko_bai_za[ii];
                                        w_position = System.Math.Min(i + 1, w_str1.Length);
                                        break;
                                }
                                if (yoko_bai_za[ii + 1] > 0)
                                {
                                    Dy = Dy + F_Size_B / 4;
                                }
                            }
                            break;
                    }
                }
                // This repeats the first pass's end-of-row step, so both passes leave Dx and Dy at
                // the same place for the next row.
                if (comboBox2.SelectedIndex > 0)
                {
                    Dx = Dx + retsu_kan;
                }
                else
                {
                    if (w_str.Substring(w_str.Length - 1, 1) == "。")
                    {
                        gyou_zengo_mod = 0.2;
                    }
                    else
                    {
                        gyou_zengo_mod = 0.7;
                    }
                    if (checkBox1.Checked == true)
                    {
                        gyou_zengo_mod = gyou_zengo_mod + 0.3;
                    }
                    else
                    {
                        gyou_zengo_mod = gyou_zengo_mod + 0.1;
                    }
                    Dy = Dy + F_Size_B * gyou_zengo_mod;
                }
            }
        }

        /// <summary>
        /// The grid widens by 16 pixels once it holds more than 25 rows and narrows again at 25 or
        /// fewer. The RowsRemoved handler applies the same rule, so adding and removing rows agree.
        /// </summary>
        private void dataGridView3_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            if (dataGridView3.RowCount > 25)
            {
                dataGridView3.Width = 480;       //w16
            }
            else
            {
                dataGridView3.Width = 464;
            }
        }

        /// <summary>
        /// Same width rule as RowsAdded, so a grid shrunk back to 25 rows regains its narrow width.
        /// </summary>
        private void dataGridView3_RowsRemoved(object sender, System.Windows.Forms.DataGridViewRowsRemovedEventArgs e)
        {
            if (dataGridView3.RowCount > 25)
            {
                dataGridView3.Width = 480;       //w16
            }
            else
            {
                dataGridView3.Width = 464;
            }
        }

        //
        //　スイッチ:C2
        //
        private void button2_Click(object sender, System.EventArgs e)
        {
            // 印刷する
            if (S_Chk_Flg == 4)
            {
                Shar_Msg();
            }
            // Printing goes ahead whether or not the notice was shown.
            Print_Sub();
        }
        /// <summary>
        /// Shows a fixed notice in a message box, and the caller carries on once it is closed.
        /// </summary>
        private void Shar_Msg()
        {
            System.Windows.Forms.MessageBox.Show("            試用期限が切れています。\r\n\r\n継続して使用する場合は、登録をお願いします。");
        }
        private void Print_Sub()
        {
            // Form4 is shown modally and disposed before Mon_MSu and Kai_MSu are read. Those two
            // counts decide which prints run and whether anything is written at all.
            Form4 f4 = new Form4();
            f4.ShowDialog();
            f4.Dispose();
            if (Mon_MSu > 0 || Kai_MSu > 0)
            {
                if (S_Chk_Flg == 4)
                {
                    Shar_Msg();
                }
                // Mondai_P must be set before each Mondai_Prt_M call, because Mondai_Prt draws the
                // answers only when it is 2: 1 gives the print without answers and 2 the print
                // with them.
                if (Mon_MSu > 0)
                {
                    Mondai_P = 1;
                    Mondai_Prt_M();
                }
                if (Kai_MSu > 0)
                {
                    Mondai_P = 2;
                    Mondai_Prt_M();
                }

                // Characters 0-3, 4-5 and 6-7 of To_ymd are joined with slashes, so To_ymd needs
                // at least eight characters. Dat_Wrt runs only after a print was requested.
                P_Date = To_ymd.Substring(0, 4) + "/" + To_ymd.Substring(4, 2) + "/" + To_ymd.Substring(6, 2);

                Dat_Wrt();
            }
        }

        /// <summary>
        /// Copies columns 1 to 21 of the current row, as strings, into the last row; a null source
        /// cell leaves the target cell as it was. A new last row is then added and the cursor moves
        /// to its column 1.
        /// </summary>
        private void S_Copy()
        {
            for (int i = 1; i <= 21; i++)
            {
                if (dataGridView3[i, dataGridView3.CurrentRow.Index].Value != null)
                {
                    dataGridView3[i, dataGridView3.RowCount - 1].Value =
                    dataGridView3[i, dataGridView3.CurrentRow.Index].Value.ToString();
                }
            }
            dataGridView3.RowCount += 1;
            dataGridView3.CurrentCell = dataGridView3[1, dataGridView3.RowCount - 1];
            textBox5.Focus();
            // The same Grid3Num, Gyo_Get, Sav_Chk sequence follows the delete and the Enter
            // handler, in that order.
            Grid3Num();
            Gyo_Get();
            Sav_Chk();
        }
        private void S_G_Del()
        {
            // After removing the current row, the cursor, Sav_Col/Sav_Row and textBox5 all move to
            // column 1 of the last row, so the edit box matches the selected cell.
            dataGridView3.Rows.RemoveAt(dataGridView3.CurrentRow.Index);
            Col = 1;
            Row = dataGridView3.RowCount - 1;
            Sav_Col = Col;
            Sav_Row = Row;
            dataGridView3.CurrentCell = dataGridView3[Col, Row];
            if (dataGridView3[Col, Row].Value == null)
            {
                textBox5.Text = "";
            }
            else
            {
                textBox5.Text = dataGridView3[Col, Row].Value.ToString();
            }
            Grid3Num();
            Gyo_Get();
            Sav_Chk();
        }
        private void button1_Click(object sender, System.EventArgs e)
        {
            // 保　存
            if (S_Chk_Flg == 4)
            {
                // Saving goes ahead after the notice, as printing does.
                Shar_Msg();
            }
            Dat_Wrt();
        }
        private void button3_Click(object sender, System.EventArgs e)
        {
            Rtn_T();
        }
        /// <summary>
        /// Appends 。 to column 1 of each data row that ends in neither the full-width nor the
        /// half-width full stop. Each change is checked through Dat_Chk_S with Sav_Col/Sav_Row
        /// pointing at that cell, and the saved position is restored at the end. Every row up to
        /// RowCount - 2 is expected to have text in column 1.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            int row_c;
            int row_x = Sav_Col;
            int row_y = Sav_Row;

            for (row_c = 0; row_c <= dataGridView3.RowCount - 2; row_c++)
            {
                string a1 = dataGridView3[1, row_c].Value.ToString();
                if (a1.Substring(a1.Length - 1) != "。" && a1.Substring(a1.Length - 1) != "｡")
                {
                    dataGridView3[1, row_c].Value = a1 + "。";
                    Sav_Col = 1;
                    Sav_Row = row_c;
                    Dat_Chk_S(dataGridView3[1, row_c].Value.ToString());
                }
            }
            Gyo_Get();
            Sav_Chk();
            Sav_Col = row_x;
            Sav_Row = row_y;
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Group_Update();
        }

        private void dataGridView2_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Detail2Click();
        }

        /// <summary>
        /// Clicks are redirected: column 0 goes to column 1 of the same row, column 3 goes back to
        /// the saved cell, and an empty column 2 goes to column 1. The cell that ends up selected
        /// becomes the saved position, and its text is loaded into textBox5.
        /// </summary>
        private void dataGridView3_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                dataGridView3.CurrentCell = dataGridView3[1, dataGridView3.CurrentCell.RowIndex];
            }
            else
            {
                if (e.ColumnIndex == 3)
                {
                    dataGridView3.CurrentCell = dataGridView3[Sav_Col, Sav_Row];
                }
                else
                {
                    if (e.ColumnIndex == 2)
                    {
                        if (dataGridView3[2, dataGridView3.CurrentCell.RowIndex].Value == null)
                        {
                            dataGridView3.CurrentCell = dataGridView3[1, dataGridView3.CurrentCell.RowIndex];
                        }
                    }
                }
            }
            Sav_Col = dataGridView3.CurrentCell.ColumnIndex;
            Sav_Row = dataGridView3.CurrentCell.RowIndex;
            if (dataGridView3.CurrentCell.Value == null)
            {
                textBox5.Text = "";
            }
            else
            {
                textBox5.Text = dataGridView3.CurrentCell.Value.ToString();
            }
            textBox5.Focus();
            if (textBox5.Text == "")
            {
                textBox5.Focus();
            }
            label9.Text = "";
        }

        private void dataGridView1_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            if (dataGridView1.RowCount > 25)
            {
                dataGridView1.Width = 247;       //w16
            }
            else
            {
                dataGridView1.Width = 231;
            }
        }

        private void dataGridView1_RowsRemoved(object sender, System.Windows.Forms.DataGridViewRowsRemovedEventArgs e)
        {
            if (dataGridView1.RowCount > 25)
            {
                dataGridView1.Width = 247;      //w16
            }
            else
            {
                dataGridView1.Width = 231;
            }
        }

        private void dataGridView2_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            if (dataGridView2.RowCount > 25)
            {
                dataGridView2.Width = 729;  //w16
            }
            else
            {
                dataGridView2.Width = 713;
            }
        }

        private void dataGridView2_RowsRemoved(object sender, System.Windows.Forms.DataGridViewRowsRemovedEventArgs e)
        {
            if (dataGridView2.RowCount > 25)
            {
                dataGridView2.Width = 729;  //w16
            }
            else
            {
                dataGridView2.Width = 713;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // textBox1 holds the title that Mondai_Prt draws at Dai_X/Dai_Y. While First_Flg is 1,
            // the change does not run Sav_Chk.
            if (First_Flg != 1) Sav_Chk();
        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            // textBox4 holds the name label that the preview and the print draw as Name_Txt.
            Name_Txt = textBox4.Text;
            if (First_Flg != 1) Sav_Chk();
        }

        private void textBox5_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the edit box to the cell at Sav_Col / Sav_Row. A sentence on the
            // trailing empty row gets a new trailing row; the edit then moves on, from column 1 to
            // column 2 of the row, and from column 2 to column 1 of the next row.
            if (e.KeyCode != Keys.Enter) return;
            // SuppressKeyPress keeps the Enter from reaching textBox5 as a key press.
            e.SuppressKeyPress = true;
            // When Dat_Chk_S returns false nothing moves, and textBox5 keeps the rejected text.
            if (Dat_Chk_S(textBox5.Text))
            {
                // A row is added only when the saved row is the last one and its column 1 is not
                // null.
                if ((Sav_Row == dataGridView3.RowCount - 1) && (dataGridView3[1, Sav_Row].Value != null))
                    dataGridView3.RowCount = dataGridView3.RowCount + 1;
                Grid3Num();
                Gyo_Get();
                Sav_Chk();
                if (Sav_Col == 1) Sav_Col = 2;
                else
                {
                    Sav_Col = 1;
                    Sav_Row++;
                }
                dataGridView3.CurrentCell = dataGridView3[Sav_Col, Sav_Row];
                if (dataGridView3.CurrentCell.Value == null) textBox5.Text = "";
                else textBox5.Text = dataGridView3.CurrentCell.Value.ToString();
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 用紙の変更
            Paper_Set(comboBox1.Text);
            // checkBox3 is enabled only when PaperSz contains 縦. Mondai_Prt reads it for the
            // unrotated title and name, the right-edge shift and the direction of the Kgr line.
            if (PaperSz.IndexOf("縦") >= 0) checkBox3.Enabled = true;
            else checkBox3.Enabled = false;
            // While First_Flg is 1, the change does not run Gyo_Get. The text, combo and number
            // handlers use the same guard.
            if (First_Flg != 1) Gyo_Get();
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 形式・チェックの変更
            if (comboBox2.SelectedIndex >= 2) checkBox2.Enabled = true;
            else checkBox2.Enabled = false;
            if (First_Flg != 1) Gyo_Get();
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Draws the kept bitmap _bmp at the top-left corner. With no bitmap, the handler draws
            // nothing.
            if (_bmp != null) e.Graphics.DrawImage(_bmp, 0, 0);
        }

        private void button10_Click(object sender, EventArgs e)
        {
            // グループ作成
            string Txt = Microsoft.VisualBasic.Interaction.InputBox("グループ名を入力してください。", "グループ作成", "");
            // An empty answer, which InputBox also returns on Cancel, creates nothing.
            // Directory.CreateDirectory also succeeds when the folder already exists, so a
            // repeated name just selects that group.
            if (Txt != "")
            {
                Directory.CreateDirectory(MyData + "\\" + Txt);
                Group_Get();
                for (int i = 0; i < dataGridView1.RowCount; i++)
                {
                    // The row whose column 1 equals the new name becomes current before
                    // Group_Update and Gmn_Clr run.
                    if (dataGridView1[1, i].Value.ToString() == Txt) dataGridView1.CurrentCell = dataGridView1[1, i];
                }
                Group_Update();
                Gmn_Clr();
            }
        }

        private void button7_Click(object sender, EventArgs e)
        {
            // グループ削除
            Group_G_Del();
        }

        private void numericUpDown1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse on the number box re-runs the layout and the save check, except
            // while First_Flg is 1.
            if (First_Flg != 1)
            {

                Gyo_Get();
                Sav_Chk();
            }
        }
    }
}
