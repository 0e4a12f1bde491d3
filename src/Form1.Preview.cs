/*
 * Draws a scaled preview of a worksheet page into the _bmp bitmap, and prints the page. Mondai_Dsp
 * picks the printer and paper, sizes pictureBox1 for the orientation and zoom, draws the header
 * texts and lines, then lays out each dataGridView3 row as a vertical column, placing columns
 * leftward from the right. It makes two passes over the rows. The first draws sentence characters
 * and answer boxes; the second replays the same positions to place readings beside the slots.
 * Mondai_Prt_M repeats the printer and paper choice, sets copies and orientation, and prints
 * through the Mondai_Prt page handler.
 */
namespace WindowsFormsApplication1
{
    using System.Drawing;
    using System.Drawing.Printing;
    
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the whole preview on each call from layout fields and form controls. The tier
        /// count is comboBox2.SelectedIndex; 0 selects block mode. Page positions are converted to
        /// pixels as value times P_Over plus 0.5, truncated to int, which rounds non-negative
        /// values to the nearest pixel.
        /// </summary>
        private void Mondai_Dsp()
        {
            string Mondai_Txt;
            string Yomi_Txt;
            string Kogaki_Txt;
            double Px;
            double Py;
            double Dx;
            double Dy;
            double Lx;
            double Ly;
            double Lw;
            double Lh;
            double Ox;
            // Oy is the vertical pen position in page units, measured down from the top. It
            // advances as each character, box or gap is placed.
            double Oy;
            double Sub_Y;
            double Side_Inset;
            double Col_Pitch;
            double Kankaku;
            double Dan_H;
            double Txt_Y;
            double P_Over;
            int i;
            int Bn;
            int Black_Col;
            int Red_Col;
            int Yoko;
            // In block mode Yblock_Flg holds the block number of the column being filled. A row
            // with a different number starts a new column.
            int Yblock_Flg;
            int Txt_Pos;
            int Kai_Suu;
            int Yomi_Pos;
            int Slash_P;
            int Yomi_Len;
            int m;
            int Gy;
            int Gy_Rest;
            int Dan;
            int Dan_Flg;
            int Seg;
            float Txt_Rad;
            // Yoko_LenW[1..7] holds the lengths of a row's seven segments, read from grid columns
            // 10 to 16. Odd segments are sentence text and segments 2, 4 and 6 are answer slots.
            // Index 0 is unused.
            int[] Yoko_LenW = new int[8];
            // Kogaki_Su is indexed by the even segment number 2, 4 or 6 and holds the text length
            // of a type-2 slot.
            int[] Kogaki_Su = new int[7];
            // P_Siki[1..3] is the box type of answer slots 1 to 3 (segments 2, 4, 6), read from
            // columns 19 to 21. Type 1 draws a square per character, type 2 one tall box, type 3 a
            // side line. Other values skip the type switch, so that slot's characters are not
            // drawn and Oy does not advance for it.
            int[] P_Siki = new int[4];
            // Dan_Top is read at indexes 1 to the tier count. With six entries, the tier count
            // must stay at 5 or less.
            int[] Dan_Top = new int[6];
            // pd is replaced on every call. Here it is used only to resolve and set printer
            // settings.
            pd = new System.Drawing.Printing.PrintDocument();
            System.Drawing.Font f;
            System.Drawing.Point[] pot = new System.Drawing.Point[4];
            System.Drawing.Pen lin;
            System.Drawing.Graphics gra;
            byte Txt_Rot;
            // An empty Prn_Name takes the default printer name of the new PrintDocument. A saved
            // name that is not among the installed printers falls back to that same default.
            if ((Prn_Name == ""))
            {
                Prn_Name = pd.PrinterSettings.PrinterName;
            }
            else
            {
                m = 0;
                // m becomes 1 on any match. Scanning on after a match does not change the result.
                foreach (string Prn in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    if ((Prn == Prn_Name))
                    {
                        m = 1;
                    }
                }
                if ((m == 0))
                {
                    Prn_Name = pd.PrinterSettings.PrinterName;
                }
            }
            pd.PrinterSettings.PrinterName = Prn_Name;
            // The first paper size whose RawKind equals P_Size is applied. When none matches, the
            // printer's default paper stays.
            foreach (System.Drawing.Printing.PaperSize Psh in pd.PrinterSettings.PaperSizes)
            {
                if ((Psh.RawKind == P_Size))
                {
                    pd.DefaultPageSettings.PaperSize = Psh;
                    break;
                }
            }
            // A PaperSz containing "縦" gets the portrait scale here, and Mondai_Prt_M clears
            // Landscape for it. P_Over is the page-unit to pixel scale. For example, P_Zoom 1 and
            // P_Yoko 210 give P_Over 0.9 and width 189. Left is then (390 - 189) / 2 + 72 = 172,
            // using integer division.
            if ((PaperSz.IndexOf("縦") > -1))
            {
                P_Over = (0.9 * P_Zoom);
                pictureBox1.Top = 323;
                pictureBox1.Height = ((int)((P_Tate * P_Over)));
                pictureBox1.Width = ((int)((P_Yoko * P_Over)));
                pictureBox1.Left = ((390 - pictureBox1.Width) / 2) + 72;
            }
            else
            {
                // Landscape example: P_Zoom 1 and P_Yoko 297 give P_Over 1.19, width 353 and Left
                // (500 - 353) / 2 + 12 = 85.
                P_Over = (1.19 * P_Zoom);
                pictureBox1.Top = 323;
                pictureBox1.Height = ((int)((P_Tate * P_Over)));
                pictureBox1.Width = ((int)((P_Yoko * P_Over)));
                pictureBox1.Left = ((500 - pictureBox1.Width) / 2) + 12;
            }
            Gy = 0;
            Yblock_Flg = 0;
            Col_Pitch = 0;
            Ox = 0;
            Oy = 0;
            // Print_X and Print_Y are added to each page position before scaling, so the whole
            // layout shifts by these offsets.
            Px = Print_X;
            Py = Print_Y;
            // Colors go to fontOut as ARGB integers. Red marks characters inside type-1 and type-2
            // boxes and the type-3 readings; other text is black.
            Black_Col = System.Drawing.Color.Black.ToArgb();
            Red_Col = System.Drawing.Color.Red.ToArgb();
            // The previous bitmap is disposed before a new one, sized to the resized pictureBox1,
            // replaces it. gra draws into the new bitmap until it is disposed at the end of the
            // method.
            if (_bmp != null) _bmp.Dispose();
            _bmp = new System.Drawing.Bitmap(pictureBox1.Width, pictureBox1.Height);
            gra = System.Drawing.Graphics.FromImage(_bmp);
            // Txt_Rad is the text angle passed to fontOut: 270 draws vertically, 0 horizontally.
            // With checkBox3 checked the title and name are laid out horizontally.
            if ((checkBox3.Checked == true))
            {
                Txt_Rad = 0;
            }
            else
            {
                Txt_Rad = 270;
            }
            // Each font size is its page-unit size times P_Over, rounded to a whole pixel. For
            // example, Dai_S 20 at P_Over 0.9 gives 18.5, truncated to 18.
            f = new System.Drawing.Font(Dai_F, ((int)((Dai_S * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            Dx = (Dai_X + Px) * P_Over + 0.5;
            Dy = (Dai_Y + Py) * P_Over + 0.5;
            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 2, Black_Col, textBox1.Text, f, 0);
            f = new System.Drawing.Font(Name_F, ((int)((Name_S * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            Dx = (Name_X + Px) * P_Over + 0.5;
            Dy = (Name_Y + Py) * P_Over + 0.5;
            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 2, 2, Black_Col, Name_Txt, f, 0);
            // The name box is drawn only when Name_LDW is positive. Its width and height are
            // scaled like the positions.
            if ((Name_LDW > 0))
            {
                Lx = (Name_LX + Px) * P_Over + 0.5;
                Lw = Name_LW * P_Over + 0.5;
                Ly = (Name_LY + Py) * P_Over + 0.5;
                Lh = Name_LH * P_Over + 0.5;
                lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                gra.DrawRectangle(lin, ((int)(Lx)), ((int)(Ly)), ((int)(Lw)), ((int)(Lh)));
            }
            // The Kgr line runs Kgr_LL long from its start point. It goes right in horizontal
            // layout and downward otherwise.
            if ((Kgr_LDW > 0))
            {
                Lx = (Kgr_LX + Px) * P_Over + 0.5;
                Ly = (Kgr_LY + Py) * P_Over + 0.5;
                Lw = Kgr_LL * P_Over + 0.5;
                pot[0] = new System.Drawing.Point(((int)(Lx)), ((int)(Ly)));
                if ((checkBox3.Checked == true))
                {
                    pot[1] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)(Ly)));
                }
                else
                {
                    pot[1] = new System.Drawing.Point(((int)(Lx)), ((int)((Ly + Lw))));
                }
                lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                gra.DrawLine(lin, pot[0], pot[1]);
            }
            // Tier divider lines need two or more tiers, checkBox2 checked and a positive Cnt_LDW.
            // Dan_H is one tier's height: horizontal layout subtracts the header down to Kgr_LY
            // plus F_Size, vertical layout subtracts two F_Size margins. For example, P_Tate 297,
            // F_Size 10 and 3 tiers in vertical layout give Dan_H (297 - 20) / 3 = 92.33, with
            // lines at 92.33 and 184.67 plus Py.
            if ((((Cnt_LDW > 0) 
                        && (comboBox2.SelectedIndex > 1)) 
                        && (checkBox2.Checked == true)))
            {
                Lx = (Cnt_LX + Px) * P_Over + 0.5;
                Lw = Cnt_LL * P_Over + 0.5;
                if ((checkBox3.Checked == true))
                {
                    Dan_H = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex;
                }
                else
                {
                    Dan_H = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex;
                }
                // Draws one line fewer than the tier count. Text in tier i + 1 starts one F_Size
                // below line i, because the row loops use the same Dan_H in their Oy formulas.
                for (i = 1; (i <= (comboBox2.SelectedIndex - 1)); i = (i + 1))
                {
                    if ((checkBox3.Checked == true))
                    {
                        Ly = (Dan_H * i + Kgr_LY + Py) * P_Over + 0.5;
                    }
                    else
                    {
                        Ly = (Dan_H * i + Py) * P_Over + 0.5;
                    }
                    pot[0] = new System.Drawing.Point(((int)(Lx)), ((int)(Ly)));
                    pot[1] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)(Ly)));
                    lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                    gra.DrawLine(lin, pot[0], pot[1]);
                }
            }
            // Shisetsu is always drawn horizontally and the textBox3 label always vertically,
            // regardless of checkBox3.
            f = new System.Drawing.Font(Shi_F, ((int)((Shi_S * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            Txt_Rad = 0;
            Dx = (Shi_X + Px) * P_Over + 0.5;
            Dy = (Shi_Y + Py) * P_Over + 0.5;
            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 0, Black_Col, Shisetsu, f, 0);
            f = new System.Drawing.Font(Toi_F, ((int)((Toi_S * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            Txt_Rad = 270;
            Dx = (Toi_X + Px) * P_Over + 0.5;
            Dy = (Toi_Y + Py) * P_Over + 0.5;
            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 2, Black_Col, textBox3.Text, f, 0);
            f = new System.Drawing.Font(F_Name, ((int)((F_Size * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            // Layout setup is skipped when the first sentence cell is empty, and Gy, Col_Pitch and
            // Ox then stay at zero.
            if ((dataGridView3[1, 0].Value != null))
            {
                // A SelectedIndex above 0 selects tier mode with that many tiers. 0 selects block
                // mode, where grid column 17 assigns each row to a column.
                if ((comboBox2.SelectedIndex > 0))
                {
                    // Rows are split across tiers: Gy rows per tier, and the first Gy_Rest tiers
                    // take one extra row. Dan_Top[Dan] is the first row index of tier Dan + 1.
                    // For example, 7 rows and 3 tiers give Gy 2 and Gy_Rest 1, so Dan_Top is 3, 5
                    // and 7, and the tiers hold rows 0-2, 3-4 and 5-6.
                    Gy = ((dataGridView3.RowCount - 1) 
                                / comboBox2.SelectedIndex);
                    Gy_Rest = ((dataGridView3.RowCount - 1) 
                                % comboBox2.SelectedIndex);
                    // Dan_Top[tier count] equals the total row count, so no row index reaches it
                    // and the last tier runs to the final row.
                    for (Dan = 1; (Dan <= comboBox2.SelectedIndex); Dan = (Dan + 1))
                    {
                        if (((Gy_Rest > 0) 
                                    && (Dan <= Gy_Rest)))
                        {
                            Dan_Top[Dan] = ((Gy * Dan) 
                                        + Dan);
                        }
                        else
                        {
                            Dan_Top[Dan] = ((Gy * Dan) 
                                        + Gy_Rest);
                        }
                    }
                    // Col_Pitch is the column pitch, the width left of the question label divided
                    // by the column count of the fullest tier. A zero Gy with Gy_Rest 0 divides by
                    // zero here.
                    if ((Gy_Rest == 0))
                    {
                        // For example, Toi_X 250, F_Size 10, F_Size_B 12 and 3 columns give a
                        // pitch of (250 - 10 - 12) / 3 = 76.
                        Col_Pitch = (((Toi_X - F_Size) 
                                    - F_Size_B) 
                                    / Gy);
                    }
                    else
                    {
                        Col_Pitch = (((Toi_X - F_Size) 
                                    - F_Size_B) 
                                    / (Gy + 1));
                    }
                    // Ox is the distance from the right page edge to the current column, so x =
                    // P_Yoko - Ox, and columns advance leftward as Ox grows.
                    Ox = (((P_Yoko - Toi_X) 
                                + (F_Size * 1.5)) 
                                + F_Size_B);
                }
                else
                {
                    // In block mode, the column count is the block number in column 17 of the last
                    // data row, read with a direct int cast. Yblock_Flg starts at 1, so rows of
                    // block 1 use the Oy and Ox set here without a reset.
                    Col_Pitch = (((Toi_X - F_Size) 
                                - F_Size_B) 
                                / ((int)(dataGridView3[17, (dataGridView3.RowCount - 2)].Value)));
                    Yblock_Flg = 1;
                    if ((checkBox3.Checked == true))
                    {
                        Oy = (Kgr_LY + F_Size);
                    }
                    else
                    {
                        Oy = (F_Size * 2);
                    }
                    Ox = (((P_Yoko - Toi_X) 
                                + (F_Size * 1.5)) 
                                + F_Size_B);
                }
            }
            // Runs the first pass over rows 0 through RowCount - 2, the same rows counted as
            // RowCount - 1 above. The grid's final row is never drawn.
            for (Bn = 0; (Bn <= (dataGridView3.RowCount - 2)); Bn = (Bn + 1))
            {
                if ((comboBox2.SelectedIndex > 0))
                {
                    Dan_Flg = 0;
                    // Tiers are scanned from last to first, and Dan_Flg keeps only the deepest
                    // tier whose start this row has reached. Ox resets to the first column
                    // whenever a row opens a tier. The else branch can reset Oy on earlier-tier
                    // checks before the matching tier sets it, so the scan order matters.
                    for (Dan = comboBox2.SelectedIndex; (Dan >= 1); Dan = (Dan - 1))
                    {
                        if ((Bn == Dan_Top[Dan]))
                        {
                            Ox = (((P_Yoko - Toi_X) 
                                        + (F_Size * 1.5)) 
                                        + F_Size_B);
                        }
                        // Bn + 1 > Dan_Top[Dan] means Bn has reached the start of tier Dan + 1, so
                        // Oy moves Dan tier heights down. With Dan_Top 3, 5, 7, row 4 fails the
                        // test for Dan 3 and 2, resetting Oy to the top each time. It then passes
                        // for Dan 1 and lands one tier height down.
                        if (((Bn + 1) > Dan_Top[Dan]))
                        {
                            if ((Dan_Flg == 0))
                            {
                                if ((checkBox3.Checked == true))
                                {
                                    Oy = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex * Dan + Kgr_LY + F_Size;
                                }
                                else
                                {
                                    Oy = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex * Dan + F_Size;
                                }
                                Dan_Flg = 1;
                            }
                        }
                        else
                        {
                            if ((checkBox3.Checked == true))
                            {
                                Oy = (Kgr_LY + F_Size);
                            }
                            else
                            {
                                Oy = (F_Size * 2);
                            }
                        }
                    }
                }
                else
                {
                    // Block mode does not reset Oy per row, so rows of one block stack down a
                    // single column, separated by the Txt_Y gap added at the end of each row.
                    Yoko = ((int)(dataGridView3[17, Bn].Value));
                    // In block mode a change of block number restarts at the top and jumps to the
                    // block's column, Col_Pitch * (Yoko - 1) past the first.
                    if ((Yblock_Flg != Yoko))
                    {
                        if ((checkBox3.Checked == true))
                        {
                            Oy = (Kgr_LY + F_Size);
                        }
                        else
                        {
                            Oy = (F_Size * 2);
                        }
                        // For example, block 3 with Col_Pitch 57 starts 114 page units left of the
                        // first column.
                        Ox = (((P_Yoko - Toi_X) 
                                    + (F_Size * 1.5)) 
                                    + F_Size_B 
                                    + (Col_Pitch * (Yoko - 1)));
                        Yblock_Flg = Yoko;
                    }
                }
                // An empty length cell counts as zero, which skips that segment or slot.
                for (i = 1; (i <= 7); i = (i + 1))
                {
                    if ((dataGridView3[(i + 9), Bn].Value == null))
                    {
                        Yoko_LenW[i] = 0;
                    }
                    else
                    {
                        Yoko_LenW[i] = System.Convert.ToInt32(dataGridView3[(i + 9), Bn].Value);
                    }
                }
                for (i = 1; (i <= 3); i = (i + 1))
                {
                    if ((dataGridView3[(i + 18), Bn].Value == null))
                    {
                        P_Siki[i] = 0;
                    }
                    else
                    {
                        P_Siki[i] = System.Convert.ToInt32(dataGridView3[(i + 18), Bn].Value);
                    }
                    // For a type-2 box the text length from column i + 5 is stored at Kogaki_Su[i
                    // * 2], the same even index as its slot. This pass reads the cell without a
                    // null check, so a type-2 row needs that cell filled.
                    if ((P_Siki[i] == 2))
                    {
                        Kogaki_Txt = dataGridView3[(i + 5), Bn].Value.ToString();
                        Kogaki_Su[(i * 2)] = Kogaki_Txt.Length;
                    }
                }
                // With checkBox1 checked, the row number is drawn as "(n)" horizontally at the
                // column top, at 0.7 of the body size. Oy then moves down by that height plus a
                // quarter body size, and the second pass adds the same amount so readings stay
                // aligned.
                if ((checkBox1.Checked == true))
                {
                    Dx = (P_Yoko - Ox - F_Size_B / 2 + Px) * P_Over + 0.5;
                    Dy = (Oy + Py) * P_Over + 0.5;
                    f = new System.Drawing.Font(No_F, ((int)((F_Size_B * 0.7 * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
                    Txt_Rad = 0;
                    fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 1, 0, Black_Col, ("(" 
                                    + ((Bn + 1).ToString() + ")")), f, 0);
                    Oy = Oy + F_Size_B * 0.7 + F_Size_B / 4;
                    Txt_Rad = 270;
                }
                // Body characters use F_Size_B. Each takes one F_Size_B of height, reading from
                // top to bottom.
                f = new System.Drawing.Font(F_Name, ((int)((F_Size_B * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
                // The sentence cell is read without a null check, so every data row needs column 1
                // filled.
                Mondai_Txt = dataGridView3[1, Bn].Value.ToString();
                // Txt_Pos walks the sentence one character at a time. After every segment it
                // skips one extra character, so the sentence text must hold one separator
                // character between segments.
                Txt_Pos = 0;
                // Side_Inset is already in pixels, a third of the body size. It moves the type-3
                // side line in from the slot's right edge.
                Side_Inset = F_Size_B / 3 * P_Over + 0.5;
                // Segments 1 to 7 alternate between sentence text (odd) and answer slots 1 to 3
                // (even), whose box type is P_Siki[Seg / 2]. Txt_Pos must stay inside Mondai_Txt,
                // so the sentence must hold as many characters as the lengths and separators
                // consume, or Substring throws.
                for (Seg = 1; (Seg <= 7); Seg = (Seg + 1))
                {
                    switch (Seg)
                    {
                        case 1:
                        case 3:
                        case 5:
                        case 7:
                            for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Seg]); Kai_Suu = (Kai_Suu + 1))
                            {
                                Dx = (P_Yoko - Ox + Px) * P_Over + 0.5;
                                Dy = (Oy + Py) * P_Over + 0.5;
                                // A "－" character is drawn at angle 0 with rotation flag 1 and
                                // moved one body size left; other characters are drawn at 270.
                                // Either way, Oy advances one body size.
                                if ((Mondai_Txt.Substring(Txt_Pos, 1) == "－"))
                                {
                                    Dx = (P_Yoko - Ox + Px - F_Size_B) * P_Over + 0.5;
                                    Txt_Rot = 1;
                                    Txt_Rad = 0;
                                }
                                else
                                {
                                    Txt_Rot = 0;
                                    Txt_Rad = 270;
                                }
                                fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 2, Black_Col, Mondai_Txt.Substring(Txt_Pos, 1), f, Txt_Rot);
                                Txt_Pos = Txt_Pos + 1;
                                Oy = Oy + F_Size_B;
                            }
                            // Resets the angle to 270 so a trailing "－" does not leave the
                            // following slot's characters at angle 0.
                            Txt_Rad = 270;
                            Txt_Pos = Txt_Pos + 1;
                            // A quarter-body gap follows a text segment. After segment 1 it
                            // depends on that segment's own length; after segments 3 and 5 it
                            // depends on the next slot's length. Segment 7 adds none.
                            if ((Seg < 7))
                            {
                                if ((Seg == 1))
                                {
                                    if ((Yoko_LenW[1] > 0))
                                    {
                                        Oy = Oy + F_Size_B / 4;
                                    }
                                }
                                else
                                {
                                    if ((Yoko_LenW[Seg + 1] > 0))
                                    {
                                        Oy = Oy + F_Size_B / 4;
                                    }
                                }
                            }
                            break;
                        case 2:
                        case 4:
                        case 6:
                            // The slot is 2 * F_Size_B wide, with its left edge 1.5 body sizes
                            // left of the column x, so it extends half a body size right of x.
                            // Types below 3 first get a top edge line.
                            if ((Yoko_LenW[Seg] > 0))
                            {
                                Lx = (P_Yoko - F_Size_B * 1.5 - Ox + Px) * P_Over + 0.5;
                                Lw = F_Size_B * 2 * P_Over + 0.5;
                                Ly = (Oy + Py) * P_Over + 0.5;
                                if ((P_Siki[Seg / 2] < 3))
                                {
                                    pot[0] = new System.Drawing.Point(((int)(Lx)), ((int)(Ly)));
                                    pot[1] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)(Ly)));
                                    lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                                    gra.DrawLine(lin, pot[0], pot[1]);
                                }
                                switch (P_Siki[Seg / 2])
                                {
                                    // Type 1 draws one square per character, each 2 * F_Size_B
                                    // tall, with the red character half a body size below the
                                    // square's top. Each square draws its left, bottom and right
                                    // sides; only the first also draws a top edge, and later
                                    // squares share the previous square's bottom.
                                    case 1:
                                        for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Seg]); Kai_Suu = (Kai_Suu + 1))
                                        {
                                            pot[0] = new System.Drawing.Point(((int)(Lx)), ((int)(Ly)));
                                            pot[1] = new System.Drawing.Point(((int)(Lx)), ((int)((Ly + Lw))));
                                            pot[2] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)((Ly + Lw))));
                                            pot[3] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)(Ly)));
                                            lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                                            gra.DrawLine(lin, pot[0], pot[1]);
                                            gra.DrawLine(lin, pot[1], pot[2]);
                                            gra.DrawLine(lin, pot[2], pot[3]);
                                            if ((Kai_Suu == 0))
                                            {
                                                gra.DrawLine(lin, pot[3], pot[0]);
                                            }
                                            Dx = (P_Yoko - Ox + Px) * P_Over + 0.5;
                                            Dy = (Oy + F_Size_B / 2 + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 2, Red_Col, Mondai_Txt.Substring(Txt_Pos, 1), f, 0);
                                            Txt_Pos = Txt_Pos + 1;
                                            Oy = Oy + F_Size_B * 2;
                                            Ly = (Oy + Py) * P_Over + 0.5;
                                        }
                                        break;
                                    // Type 2 draws one box three squares tall, holding
                                    // Kogaki_Su[Seg] sentence characters spread evenly. Yoko_LenW
                                    // only decides whether the slot is drawn at all.
                                    case 2:
                                        pot[0] = new System.Drawing.Point(((int)(Lx)), ((int)(Ly)));
                                        pot[1] = new System.Drawing.Point(((int)(Lx)), ((int)((Ly + (Lw * 3)))));
                                        pot[2] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)((Ly + (Lw * 3)))));
                                        pot[3] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)(Ly)));
                                        lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                                        gra.DrawLine(lin, pot[0], pot[1]);
                                        gra.DrawLine(lin, pot[1], pot[2]);
                                        gra.DrawLine(lin, pot[2], pot[3]);
                                        gra.DrawLine(lin, pot[3], pot[0]);
                                        // Kankaku is the gap between characters: box height minus
                                        // their total height, divided by the count, with half a
                                        // gap above the first. For example, F_Size_B 10 and 2
                                        // characters give (60 - 20) / 2 = 20. The characters then
                                        // start at Oy + 10 and Oy + 40, and the last ends 10 above
                                        // the bottom.
                                        Kankaku = (F_Size_B * 2 * 3 - F_Size_B * Kogaki_Su[Seg]) / Kogaki_Su[Seg];
                                        Sub_Y = Oy;
                                        for (Kai_Suu = 0; (Kai_Suu < Kogaki_Su[Seg]); Kai_Suu = (Kai_Suu + 1))
                                        {
                                            if ((Kai_Suu == 0))
                                            {
                                                Sub_Y = Sub_Y + Kankaku / 2;
                                            }
                                            else
                                            {
                                                Sub_Y = Sub_Y + Kankaku + F_Size_B;
                                            }
                                            Dx = (P_Yoko - Ox + Px) * P_Over + 0.5;
                                            Dy = (Sub_Y + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 2, Red_Col, Mondai_Txt.Substring(Txt_Pos, 1), f, 0);
                                            Txt_Pos = Txt_Pos + 1;
                                        }
                                        Oy = Oy + F_Size_B * 2 * 3;
                                        break;
                                    // Type 3 draws no box, only a vertical line one Side_Inset
                                    // inside the slot's right edge, Yoko_LenW squares long. Its
                                    // characters are black and spaced two body sizes apart, as in
                                    // type 1.
                                    case 3:
                                        pot[0] = new System.Drawing.Point(((int)((Lx + Lw - Side_Inset))), ((int)(Ly)));
                                        pot[1] = new System.Drawing.Point(((int)((Lx + Lw - Side_Inset))), ((int)((Ly + (Lw * Yoko_LenW[Seg])))));
                                        lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                                        gra.DrawLine(lin, pot[0], pot[1]);
                                        for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Seg]); Kai_Suu = (Kai_Suu + 1))
                                        {
                                            Dx = (P_Yoko - Ox + Px) * P_Over + 0.5;
                                            Dy = (Oy + F_Size_B / 2 + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 2, Black_Col, Mondai_Txt.Substring(Txt_Pos, 1), f, 0);
                                            Txt_Pos = Txt_Pos + 1;
                                            Oy = Oy + F_Size_B * 2;
                                        }
                                        break;
                                }
                                // The separator after a slot is skipped only when the slot has a
                                // length, so an empty slot consumes no sentence character.
                                Txt_Pos = Txt_Pos + 1;
                                if ((Yoko_LenW[Seg + 1] > 0))
                                {
                                    Oy = Oy + (F_Size_B / 4);
                                }
                            }
                            break;
                    }
                }
                // Tier mode moves to the next column left by Col_Pitch. Block mode stays in the
                // same column and adds a gap of F_Size_B times Txt_Y.
                if ((comboBox2.SelectedIndex > 0))
                {
                    Ox = (Ox + Col_Pitch);
                }
                else
                {
                    // Txt_Y is 0.2 after a sentence ending in "。" and 0.7 otherwise, plus 0.3 with
                    // numbering or 0.1 without. For example, a "。" ending with numbering gives a
                    // gap of half a body size. Reading the last character needs a non-empty
                    // sentence.
                    if ((Mondai_Txt.Substring((Mondai_Txt.Length - 1), 1) == "。"))
                    {
                        Txt_Y = 0.2;
                    }
                    else
                    {
                        Txt_Y = 0.7;
                    }
                    if ((checkBox1.Checked == true))
                    {
                        Txt_Y = (Txt_Y + 0.3);
                    }
                    else
                    {
                        Txt_Y = (Txt_Y + 0.1);
                    }
                    Oy = Oy + F_Size_B * Txt_Y;
                }
            }
            // The readings use a font 0.6 times the body size. Resetting Yblock_Flg, Oy and Ox
            // replays the first pass's positions.
            f = new System.Drawing.Font(F_Name, ((int)((F_Size_B / 2 * 1.2 * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            // Block mode needs Yblock_Flg back at 1 so block changes trigger at the same rows as
            // in the first pass.
            if ((comboBox2.SelectedIndex == 0))
            {
                Yblock_Flg = 1;
            }
            if ((checkBox3.Checked == true))
            {
                Oy = (Kgr_LY + F_Size);
            }
            else
            {
                Oy = (F_Size * 2);
            }
            Ox = (((P_Yoko - Toi_X) 
                        + (F_Size * 1.5)) 
                        + F_Size_B);
            // The second pass recomputes the same tier, block and segment positions without
            // drawing the sentence, and draws readings beside the slots. Any spacing change in one
            // pass needs the same change in the other, or readings drift off their boxes.
            for (Bn = 0; (Bn <= (dataGridView3.RowCount - 2)); Bn = (Bn + 1))
            {
                if ((comboBox2.SelectedIndex > 0))
                {
                    Dan_Flg = 0;
                    for (Dan = comboBox2.SelectedIndex; (Dan >= 1); Dan = (Dan - 1))
                    {
                        if ((Bn == Dan_Top[Dan]))
                        {
                            Ox = (((P_Yoko - Toi_X) 
                                        + (F_Size * 1.5)) 
                                        + F_Size_B);
                        }
                        if (((Bn + 1) > Dan_Top[Dan]))
                        {
                            if ((Dan_Flg == 0))
                            {
                                if ((checkBox3.Checked == true))
                                {
                                    Oy = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex * Dan + Kgr_LY + F_Size;
                                }
                                else
                                {
                                    Oy = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex * Dan + F_Size;
                                }
                                Dan_Flg = 1;
                            }
                        }
                        else
                        {
                            if ((checkBox3.Checked == true))
                            {
                                Oy = (Kgr_LY + F_Size);
                            }
                            else
                            {
                                Oy = (F_Size * 2);
                            }
                        }
                    }
                }
                else
                {
                    if ((dataGridView3[17, Bn].Value == null))
                    {
                        Yoko = 0;
                    }
                    else
                    {
                        Yoko = System.Convert.ToInt32(dataGridView3[17, Bn].Value);
                    }
                    if ((Yblock_Flg != Yoko))
                    {
                        if ((checkBox3.Checked == true))
                        {
                            Oy = (Kgr_LY + F_Size);
                        }
                        else
                        {
                            Oy = (F_Size * 2);
                        }
                        Ox = (((P_Yoko - Toi_X) 
                                    + (F_Size * 1.5)) 
                                    + F_Size_B 
                                    + (Col_Pitch * (Yoko - 1)));
                        Yblock_Flg = Yoko;
                    }
                }
                for (i = 1; (i <= 7); i = (i + 1))
                {
                    if ((dataGridView3[(i + 9), Bn].Value == null))
                    {
                        Yoko_LenW[i] = 0;
                    }
                    else
                    {
                        Yoko_LenW[i] = System.Convert.ToInt32(dataGridView3[(i + 9), Bn].Value);
                    }
                }
                for (i = 1; (i <= 3); i = (i + 1))
                {
                    if ((dataGridView3[(i + 18), Bn].Value == null))
                    {
                        P_Siki[i] = 0;
                    }
                    else
                    {
                        P_Siki[i] = System.Convert.ToInt32(dataGridView3[(i + 18), Bn].Value);
                    }
                    // This pass never reads Kogaki_Su, since readings use their own lengths. Only
                    // P_Siki from this loop affects the drawing.
                    if ((P_Siki[i] == 2))
                    {
                        if ((dataGridView3[(i + 5), Bn].Value == null))
                        {
                            Kogaki_Txt = "";
                            Kogaki_Su[(i * 2)] = 0;
                        }
                        else
                        {
                            Kogaki_Txt = dataGridView3[(i + 5), Bn].Value.ToString();
                            Kogaki_Su[(i * 2)] = Kogaki_Txt.Length;
                        }
                    }
                }
                // Repeats the first pass's advance for the "(n)" label, which is not drawn again.
                if ((checkBox1.Checked == true))
                {
                    Oy = Oy + F_Size_B * 0.7 + F_Size_B / 4;
                }
                // Readings are split on "/", one piece per answer slot. Yomi_Pos is the read
                // position, and a missing "/" runs to the end of the string. A row without
                // readings, or with fewer pieces than slots, leaves the remaining slots empty.
                Mondai_Txt = dataGridView3[1, Bn].Value.ToString();
                // Convert.ToString returns an empty string for a null cell, so a row without
                // readings needs no separate check.
                Yomi_Txt = System.Convert.ToString(dataGridView3[2, Bn].Value);
                Yomi_Pos = 0;
                for (Seg = 1; (Seg <= 7); Seg = (Seg + 1))
                {
                    switch (Seg)
                    {
                        case 1:
                        case 3:
                        case 5:
                        case 7:
                            // Text segments only advance Oy, one body size per character, matching
                            // the height the first pass gave them, including "－".
                            for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Seg]); Kai_Suu = (Kai_Suu + 1))
                            {
                                Oy = (Oy + F_Size_B);
                            }
                            if ((Seg < 7))
                            {
                                if ((Seg == 1))
                                {
                                    if ((Yoko_LenW[1] > 0))
                                    {
                                        Oy = Oy + F_Size_B / 4;
                                    }
                                }
                                else
                                {
                                    if ((Yoko_LenW[(Seg + 1)] > 0))
                                    {
                                        Oy = Oy + F_Size_B / 4;
                                    }
                                }
                            }
                            break;
                        case 2:
                        case 4:
                        case 6:
                            if ((Yoko_LenW[Seg] > 0))
                            {
                                // Each slot of type 1, 2 or 3 consumes "/"-separated pieces. Any
                                // other type consumes none and adds no height, as in the first
                                // pass.
                                switch (P_Siki[(Seg / 2)])
                                {
                                    // Type 1 draws one piece per square, positioned at Oy plus one
                                    // body size and 1.15 body sizes right of the column x, past
                                    // the box's right edge at half a body size.
                                    case 1:
                                        for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Seg]); Kai_Suu = (Kai_Suu + 1))
                                        {
                                            Slash_P = Yomi_Txt.IndexOf("/", Yomi_Pos);
                                            if ((Slash_P < 0))
                                            {
                                                Slash_P = Yomi_Txt.Length;
                                            }
                                            Dx = (P_Yoko - Ox + F_Size_B * 1.15 + Px) * P_Over + 0.5;
                                            Dy = (Oy + F_Size_B + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 1, 2, Black_Col, Yomi_Txt.Substring(Yomi_Pos, (Slash_P - Yomi_Pos)), f, 0);
                                            Oy = (Oy + F_Size_B * 2);
                                            // Min keeps Yomi_Pos at most the string length. After
                                            // the last piece, IndexOf starts at the end, finds
                                            // nothing, and later slots get empty pieces.
                                            Yomi_Pos = System.Math.Min(Slash_P + 1, Yomi_Txt.Length);
                                        }
                                        break;
                                    // Type 2 spreads the reading's characters evenly over the
                                    // three-square box at half size. An empty piece makes Yomi_Len
                                    // zero and divides by zero.
                                    case 2:
                                        Slash_P = Yomi_Txt.IndexOf("/", Yomi_Pos);
                                        if ((Slash_P < 0))
                                        {
                                            Slash_P = Yomi_Txt.Length;
                                        }
                                        Yomi_Len = (Slash_P - Yomi_Pos);
                                        // For example, F_Size_B 10 and a 4-character piece give
                                        // Kankaku (60 - 20) / 4 = 10. The characters sit at Oy +
                                        // 5, 20, 35 and 50, each stepping Kankaku plus half a body
                                        // size.
                                        Kankaku = (F_Size_B * 2 * 3 - F_Size_B / 2 * Yomi_Len) / Yomi_Len;
                                        Sub_Y = Oy + Kankaku / 2;
                                        // The loop advances Yomi_Pos itself, stopping on the "/"
                                        // or the end. The Min step then moves past it.
                                        for (; (Yomi_Pos < Slash_P); Yomi_Pos = (Yomi_Pos + 1))
                                        {
                                            Dx = (P_Yoko - Ox + F_Size_B * 1.15 + Px) * P_Over + 0.5;
                                            Dy = (Sub_Y + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 2, Black_Col, Yomi_Txt.Substring(Yomi_Pos, 1), f, 0);
                                            Sub_Y = Sub_Y + Kankaku + F_Size_B / 2;
                                        }
                                        Oy = (Oy + F_Size_B * 2 * 3);
                                        Yomi_Pos = System.Math.Min(Slash_P + 1, Yomi_Txt.Length);
                                        break;
                                    // Type 3 spreads the piece over the slot's full height of
                                    // Yoko_LenW squares, in red, one body size right of the column
                                    // x. For example, 2 squares, F_Size_B 10 and 4 characters give
                                    // Kankaku (40 - 20) / 4 = 5 and positions Oy + 2.5, 12.5, 22.5
                                    // and 32.5.
                                    case 3:
                                        Slash_P = Yomi_Txt.IndexOf("/", Yomi_Pos);
                                        if ((Slash_P < 0))
                                        {
                                            Slash_P = Yomi_Txt.Length;
                                        }
                                        Yomi_Len = (Slash_P - Yomi_Pos);
                                        Kankaku = (F_Size_B * 2 * Yoko_LenW[Seg] - F_Size_B / 2 * Yomi_Len) / Yomi_Len;
                                        Sub_Y = Oy + Kankaku / 2;
                                        for (; (Yomi_Pos < Slash_P); Yomi_Pos = (Yomi_Pos + 1))
                                        {
                                            Dx = (P_Yoko - Ox + F_Size_B + Px) * P_Over + 0.5;
                                            Dy = (Sub_Y + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), Txt_Rad, 0, 2, Red_Col, Yomi_Txt.Substring(Yomi_Pos, 1), f, 0);
                                            Sub_Y = Sub_Y + Kankaku + F_Size_B / 2;
                                        }
                                        Oy = Oy + F_Size_B * 2 * Yoko_LenW[Seg];
                                        Yomi_Pos = System.Math.Min(Slash_P + 1, Yomi_Txt.Length);
                                        break;
                                }
                                if ((Yoko_LenW[Seg + 1] > 0))
                                {
                                    Oy = Oy + F_Size_B / 4;
                                }
                            }
                            break;
                    }
                }
                // These advances repeat the first pass exactly, so each row ends at the same Ox
                // and Oy the first pass reached.
                if ((comboBox2.SelectedIndex > 0))
                {
                    Ox = (Ox + Col_Pitch);
                }
                else
                {
                    if ((Mondai_Txt.Substring((Mondai_Txt.Length - 1), 1) == "。"))
                    {
                        Txt_Y = 0.2;
                    }
                    else
                    {
                        Txt_Y = 0.7;
                    }
                    if ((checkBox1.Checked == true))
                    {
                        Txt_Y = (Txt_Y + 0.3);
                    }
                    else
                    {
                        Txt_Y = (Txt_Y + 0.1);
                    }
                    Oy = Oy + F_Size_B * Txt_Y;
                }
            }
            // gra is disposed and _bmp keeps the finished drawing. Refresh makes pictureBox1
            // repaint at once.
            gra.Dispose();
            pictureBox1.Refresh();
        }
        
        /// <summary>
        /// Prints with a new local PrintDocument whose PrintPage event runs Mondai_Prt. The printer
        /// and paper are resolved as in the preview, so a saved printer that is no longer installed
        /// falls back to the default here too.
        /// </summary>
        private void Mondai_Prt_M()
        {
            int m;
            System.Drawing.Printing.PrintDocument pr = new System.Drawing.Printing.PrintDocument();
            pr.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(Mondai_Prt);
            if ((Prn_Name == ""))
            {
                Prn_Name = pr.PrinterSettings.PrinterName;
            }
            else
            {
                m = 0;
                foreach (string Prn in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    if ((Prn == Prn_Name))
                    {
                        m = 1;
                    }
                }
                if ((m == 0))
                {
                    Prn_Name = pr.PrinterSettings.PrinterName;
                }
            }
            pr.PrinterSettings.PrinterName = Prn_Name;
            foreach (System.Drawing.Printing.PaperSize Psh in pr.PrinterSettings.PaperSizes)
            {
                if ((Psh.RawKind == P_Size))
                {
                    pr.DefaultPageSettings.PaperSize = Psh;
                    break;
                }
            }
            // Copies comes from Mon_MSu when Mondai_P is 1 and from Kai_MSu otherwise.
            // PrinterSettings.Copies is a short, so the count is cast.
            if ((Mondai_P == 1))
            {
                pr.PrinterSettings.Copies = ((short)(Mon_MSu));
            }
            else
            {
                pr.PrinterSettings.Copies = ((short)(Kai_MSu));
            }
            // Orientation uses the same "縦" test as the preview's scale choice, so the preview and
            // the print agree on portrait or landscape.
            if ((PaperSz.IndexOf("縦") > -1))
            {
                pr.DefaultPageSettings.Landscape = false;
            }
            else
            {
                pr.DefaultPageSettings.Landscape = true;
            }
            // Print starts the job, and Mondai_Prt draws each page as PrintPage is raised.
            pr.Print();
        }
    }
}
