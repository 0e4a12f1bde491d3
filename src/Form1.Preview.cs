namespace WindowsFormsApplication1
{
    using System.Drawing;
    using System.Drawing.Printing;
    
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Renders the preview bitmap in two passes over the grid rows: first the sentences with
        /// answer boxes, then the readings, replaying the same layout so each reading lands beside
        /// its box. Columns used per row: 1 sentence, 2 readings split by "/", 6-8 text for type-2
        /// boxes, 10-16 segment lengths, 17 block number, 19-21 box types.
        /// </summary>
        private void Mondai_Dsp()
        {
            string Tekisuu;
            string Josuushi_Txt;
            string Bnkpr_Txt;
            double Px;
            double Py;
            double Dx;
            double Dy;
            double Lx;
            double Ly;
            double Lw;
            double Lh;
            double Q_Pkg;
            double Oy;
            double Sub_Y;
            double Ground20;
            double Mx1;
            double Kankaku;
            double Kan_Kori;
            double Txt_Y;
            double P_Over;
            int i;
            int Bn;
            int Black_Col;
            int Red_Col;
            int Yoko;
            int Yblock_Flg;
            int T_Kugiri;
            int Kai_Suu;
            int Y_Yobi;
            int Slash_P;
            int Cr1;
            int m;
            int Gy;
            int Jisuu;
            int Ryo;
            int Dan_Flg;
            int Dmo_Siki;
            float P_Scn;
            int[] Yoko_LenW = new int[8];
            int[] Yblock_Col = new int[7];
            int[] P_Siki = new int[4];
            int[] Q_Scn = new int[6];
            pd = new System.Drawing.Printing.PrintDocument();
            System.Drawing.Font f;
            System.Drawing.Point[] pot = new System.Drawing.Point[4];
            System.Drawing.Pen lin;
            System.Drawing.Graphics gra;
            byte Yblock_Bld;
            // An empty saved name falls back to the default printer of a fresh PrintDocument, and
            // a saved name that is no longer installed falls back to the same default.
            if ((Prn_Name == ""))
            {
                Prn_Name = pd.PrinterSettings.PrinterName;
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
                    Prn_Name = pd.PrinterSettings.PrinterName;
                }
            }
            pd.PrinterSettings.PrinterName = Prn_Name;
            // Only a paper size whose RawKind equals P_Size is applied; if none matches, the
            // printer's default paper stays.
            foreach (System.Drawing.Printing.PaperSize Psh in pd.PrinterSettings.PaperSizes)
            {
                if ((Psh.RawKind == P_Size))
                {
                    pd.DefaultPageSettings.PaperSize = Psh;
                    break;
                }
            }
            // P_Over scales layout units to preview pixels, 0.9 for portrait and 1.19 otherwise,
            // times the zoom. For example, P_Yoko 210 at zoom 1 in portrait gives a 189 pixel wide
            // box, centred in a 390 pixel area offset by 72.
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
                P_Over = (1.19 * P_Zoom);
                pictureBox1.Top = 323;
                pictureBox1.Height = ((int)((P_Tate * P_Over)));
                pictureBox1.Width = ((int)((P_Yoko * P_Over)));
                pictureBox1.Left = ((500 - pictureBox1.Width) / 2) + 12;
            }
            Gy = 0;
            Yblock_Flg = 0;
            Mx1 = 0;
            Q_Pkg = 0;
            Oy = 0;
            Px = Print_X;
            Py = Print_Y;
            Black_Col = System.Drawing.Color.Black.ToArgb();
            Red_Col = System.Drawing.Color.Red.ToArgb();
            // The bitmap must be created after the picture box is resized so it matches the new
            // size.
            if (_bmp != null) _bmp.Dispose();
            _bmp = new System.Drawing.Bitmap(pictureBox1.Width, pictureBox1.Height);
            gra = System.Drawing.Graphics.FromImage(_bmp);
            // P_Scn is the text angle passed to fontOut: 270 draws vertically, 0 horizontally.
            // With checkBox3 checked the title and name are laid out horizontally.
            if ((checkBox3.Checked == true))
            {
                P_Scn = 0;
            }
            else
            {
                P_Scn = 270;
            }
            // Every coordinate follows the pattern (layout value + print offset) * P_Over + 0.5,
            // so the later int cast rounds to the nearest pixel.
            f = new System.Drawing.Font(Dai_F, ((int)((Dai_S * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            Dx = (Dai_X + Px) * P_Over + 0.5;
            Dy = (Dai_Y + Py) * P_Over + 0.5;
            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 2, Black_Col, textBox1.Text, f, 0);
            f = new System.Drawing.Font(Name_F, ((int)((Name_S * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            Dx = (Name_X + Px) * P_Over + 0.5;
            Dy = (Name_Y + Py) * P_Over + 0.5;
            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 2, 2, Black_Col, Name_Txt, f, 0);
            if ((Name_LDW > 0))
            {
                Lx = (Name_LX + Px) * P_Over + 0.5;
                Lw = Name_LW * P_Over + 0.5;
                Ly = (Name_LY + Py) * P_Over + 0.5;
                Lh = Name_LH * P_Over + 0.5;
                lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                gra.DrawRectangle(lin, ((int)(Lx)), ((int)(Ly)), ((int)(Lw)), ((int)(Lh)));
            }
            if ((Kgr_LDW > 0))
            {
                Lx = (Kgr_LX + Px) * P_Over + 0.5;
                Ly = (Kgr_LY + Py) * P_Over + 0.5;
                Lw = Kgr_LL * P_Over + 0.5;
                pot[0] = new System.Drawing.Point(((int)(Lx)), ((int)(Ly)));
                // The line under the header runs across the page when checkBox3 is checked and
                // down the page otherwise, matching the orientation chosen above.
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
            // Divider lines between tiers are drawn only when more than one tier is selected.
            // comboBox2.SelectedIndex is the tier count, and the loop draws count - 1 lines at
            // equal spacing.
            if ((((Cnt_LDW > 0) 
                        && (comboBox2.SelectedIndex > 1)) 
                        && (checkBox2.Checked == true)))
            {
                Lx = (Cnt_LX + Px) * P_Over + 0.5;
                Lw = Cnt_LL * P_Over + 0.5;
                if ((checkBox3.Checked == true))
                {
                    // Tier height is the usable height divided by the tier count. With the
                    // horizontal header the top begins below Kgr_LY + F_Size; otherwise one F_Size
                    // margin is left at top and bottom.
                    Kan_Kori = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex;
                }
                else
                {
                    Kan_Kori = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex;
                }
                for (i = 1; (i <= (comboBox2.SelectedIndex - 1)); i = (i + 1))
                {
                    if ((checkBox3.Checked == true))
                    {
                        Ly = (Kan_Kori * i + Kgr_LY + Py) * P_Over + 0.5;
                    }
                    else
                    {
                        Ly = (Kan_Kori * i + Py) * P_Over + 0.5;
                    }
                    pot[0] = new System.Drawing.Point(((int)(Lx)), ((int)(Ly)));
                    pot[1] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)(Ly)));
                    lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                    gra.DrawLine(lin, pot[0], pot[1]);
                }
            }
            f = new System.Drawing.Font(Shi_F, ((int)((Shi_S * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            P_Scn = 0;
            Dx = (Shi_X + Px) * P_Over + 0.5;
            Dy = (Shi_Y + Py) * P_Over + 0.5;
            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 0, Black_Col, Shisetsu, f, 0);
            f = new System.Drawing.Font(Toi_F, ((int)((Toi_S * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            P_Scn = 270;
            Dx = (Toi_X + Px) * P_Over + 0.5;
            Dy = (Toi_Y + Py) * P_Over + 0.5;
            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 2, Black_Col, textBox3.Text, f, 0);
            f = new System.Drawing.Font(F_Name, ((int)((F_Size * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
            // Layout setup is skipped when the first sentence cell is empty, and Gy, Mx1 and Q_Pkg
            // then stay at zero.
            if ((dataGridView3[1, 0].Value != null))
            {
                if ((comboBox2.SelectedIndex > 0))
                {
                    // Rows are split across tiers: Gy rows per tier, and the first Jisuu tiers
                    // take one extra row. Q_Scn[Ryo] is the first row index of tier Ryo + 1. For
                    // example, 7 rows and 3 tiers give Gy 2 and Jisuu 1, so Q_Scn is 3, 5 and 7,
                    // and the tiers hold rows 0-2, 3-4 and 5-6.
                    Gy = ((dataGridView3.RowCount - 1) 
                                / comboBox2.SelectedIndex);
                    Jisuu = ((dataGridView3.RowCount - 1) 
                                % comboBox2.SelectedIndex);
                    for (Ryo = 1; (Ryo <= comboBox2.SelectedIndex); Ryo = (Ryo + 1))
                    {
                        if (((Jisuu > 0) 
                                    && (Ryo <= Jisuu)))
                        {
                            Q_Scn[Ryo] = ((Gy * Ryo) 
                                        + Ryo);
                        }
                        else
                        {
                            Q_Scn[Ryo] = ((Gy * Ryo) 
                                        + Jisuu);
                        }
                    }
                    // Mx1 is the column pitch, the width left of the question label divided by the
                    // column count of the fullest tier. A zero Gy with Jisuu 0 divides by zero
                    // here.
                    if ((Jisuu == 0))
                    {
                        Mx1 = (((Toi_X - F_Size) 
                                    - F_Size_B) 
                                    / Gy);
                    }
                    else
                    {
                        Mx1 = (((Toi_X - F_Size) 
                                    - F_Size_B) 
                                    / (Gy + 1));
                    }
                    // Q_Pkg is the distance from the right page edge to the current column, so x =
                    // P_Yoko - Q_Pkg, and columns advance leftward as Q_Pkg grows.
                    Q_Pkg = (((P_Yoko - Toi_X) 
                                + (F_Size * 1.5)) 
                                + F_Size_B);
                }
                else
                {
                    // With no tier selected, column 17 of the last data row gives the number of
                    // blocks, and the column pitch is divided by it. The cell is cast directly to
                    // int, so it must hold a boxed int.
                    Mx1 = (((Toi_X - F_Size) 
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
                    Q_Pkg = (((P_Yoko - Toi_X) 
                                + (F_Size * 1.5)) 
                                + F_Size_B);
                }
            }
            // RowCount - 2 skips the grid's trailing new-row placeholder.
            for (Bn = 0; (Bn <= (dataGridView3.RowCount - 2)); Bn = (Bn + 1))
            {
                if ((comboBox2.SelectedIndex > 0))
                {
                    Dan_Flg = 0;
                    // Tiers are scanned from last to first, and Dan_Flg keeps only the deepest
                    // tier whose start this row has reached. Q_Pkg resets to the first column
                    // whenever a row opens a tier. The else branch can reset Oy on earlier-tier
                    // checks before the matching tier sets it, so the scan order matters.
                    for (Ryo = comboBox2.SelectedIndex; (Ryo >= 1); Ryo = (Ryo - 1))
                    {
                        if ((Bn == Q_Scn[Ryo]))
                        {
                            Q_Pkg = (((P_Yoko - Toi_X) 
                                        + (F_Size * 1.5)) 
                                        + F_Size_B);
                        }
                        if (((Bn + 1) > Q_Scn[Ryo]))
                        {
                            if ((Dan_Flg == 0))
                            {
                                if ((checkBox3.Checked == true))
                                {
                                    Oy = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex * Ryo + Kgr_LY + F_Size;
                                }
                                else
                                {
                                    Oy = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex * Ryo + F_Size;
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
                    Yoko = ((int)(dataGridView3[17, Bn].Value));
                    // In block mode a change of block number restarts at the top and jumps to the
                    // block's column, Mx1 * (Yoko - 1) past the first.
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
                        Q_Pkg = (((P_Yoko - Toi_X) 
                                    + (F_Size * 1.5)) 
                                    + F_Size_B 
                                    + (Mx1 * (Yoko - 1)));
                        Yblock_Flg = Yoko;
                    }
                }
                // Segment lengths: odd indices are plain text runs and even indices are answer
                // slots, so at most four text runs and three answer slots alternate.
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
                    // For a type-2 box the text length from column i + 5 is stored at Yblock_Col[i
                    // * 2], the same even index as its slot. This pass reads the cell without a
                    // null check, so a type-2 row needs that cell filled.
                    if ((P_Siki[i] == 2))
                    {
                        Bnkpr_Txt = dataGridView3[(i + 5), Bn].Value.ToString();
                        Yblock_Col[(i * 2)] = Bnkpr_Txt.Length;
                    }
                }
                // The "(n)" number is drawn horizontally above the sentence at 0.7 of the body
                // size, and Oy then moves down by that height plus a quarter gap. The readings
                // pass repeats the same shift.
                if ((checkBox1.Checked == true))
                {
                    Dx = (P_Yoko - Q_Pkg - F_Size_B / 2 + Px) * P_Over + 0.5;
                    Dy = (Oy + Py) * P_Over + 0.5;
                    f = new System.Drawing.Font(No_F, ((int)((F_Size_B * 0.7 * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
                    P_Scn = 0;
                    fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 1, 0, Black_Col, ("(" 
                                    + ((Bn + 1).ToString() + ")")), f, 0);
                    Oy = Oy + F_Size_B * 0.7 + F_Size_B / 4;
                    P_Scn = 270;
                }
                f = new System.Drawing.Font(F_Name, ((int)((F_Size_B * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
                Tekisuu = dataGridView3[1, Bn].Value.ToString();
                // T_Kugiri walks the sentence one character at a time. After every segment it
                // skips one extra character, so the sentence text must hold one separator
                // character between segments.
                T_Kugiri = 0;
                Ground20 = F_Size_B / 3 * P_Over + 0.5;
                for (Dmo_Siki = 1; (Dmo_Siki <= 7); Dmo_Siki = (Dmo_Siki + 1))
                {
                    switch (Dmo_Siki)
                    {
                        case 1:
                        case 3:
                        case 5:
                        case 7:
                            for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Dmo_Siki]); Kai_Suu = (Kai_Suu + 1))
                            {
                                Dx = (P_Yoko - Q_Pkg + Px) * P_Over + 0.5;
                                Dy = (Oy + Py) * P_Over + 0.5;
                                // A long-vowel dash is drawn horizontally, shifted one character
                                // left, and passed with flag 1, so it reads as a vertical stroke
                                // in vertical text.
                                if ((Tekisuu.Substring(T_Kugiri, 1) == "－"))
                                {
                                    Dx = (P_Yoko - Q_Pkg + Px - F_Size_B) * P_Over + 0.5;
                                    Yblock_Bld = 1;
                                    P_Scn = 0;
                                }
                                else
                                {
                                    Yblock_Bld = 0;
                                    P_Scn = 270;
                                }
                                fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 2, Black_Col, Tekisuu.Substring(T_Kugiri, 1), f, Yblock_Bld);
                                T_Kugiri = T_Kugiri + 1;
                                Oy = Oy + F_Size_B;
                            }
                            P_Scn = 270;
                            T_Kugiri = T_Kugiri + 1;
                            if ((Dmo_Siki < 7))
                            {
                                // The quarter gap after a text run depends on the following answer
                                // slot being non-empty, except after the first run, where it
                                // depends on that run itself.
                                if ((Dmo_Siki == 1))
                                {
                                    if ((Yoko_LenW[1] > 0))
                                    {
                                        Oy = Oy + F_Size_B / 4;
                                    }
                                }
                                else
                                {
                                    if ((Yoko_LenW[Dmo_Siki + 1] > 0))
                                    {
                                        Oy = Oy + F_Size_B / 4;
                                    }
                                }
                            }
                            break;
                        case 2:
                        case 4:
                        case 6:
                            if ((Yoko_LenW[Dmo_Siki] > 0))
                            {
                                Lx = (P_Yoko - F_Size_B * 1.5 - Q_Pkg + Px) * P_Over + 0.5;
                                Lw = F_Size_B * 2 * P_Over + 0.5;
                                Ly = (Oy + Py) * P_Over + 0.5;
                                // Types 1 and 2 get a top rule, and type 3 only gets a side line.
                                // Each box is 2 * F_Size_B square.
                                if ((P_Siki[Dmo_Siki / 2] < 3))
                                {
                                    pot[0] = new System.Drawing.Point(((int)(Lx)), ((int)(Ly)));
                                    pot[1] = new System.Drawing.Point(((int)((Lx + Lw))), ((int)(Ly)));
                                    lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                                    gra.DrawLine(lin, pot[0], pot[1]);
                                }
                                switch (P_Siki[Dmo_Siki / 2])
                                {
                                    // Type 1 draws one box per character with the answer in red,
                                    // each box 2 * F_Size_B tall. Only the first box draws its top
                                    // edge because each later top is shared with the box above.
                                    case 1:
                                        for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Dmo_Siki]); Kai_Suu = (Kai_Suu + 1))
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
                                            Dx = (P_Yoko - Q_Pkg + Px) * P_Over + 0.5;
                                            Dy = (Oy + F_Size_B / 2 + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 2, Red_Col, Tekisuu.Substring(T_Kugiri, 1), f, 0);
                                            T_Kugiri = T_Kugiri + 1;
                                            Oy = Oy + F_Size_B * 2;
                                            Ly = (Oy + Py) * P_Over + 0.5;
                                        }
                                        break;
                                    // Type 2 draws one tall box three squares high and spaces its
                                    // characters evenly. For example, F_Size_B 20 and 3 characters
                                    // give Kankaku (120 - 60) / 3 = 20, so the characters start at
                                    // 10, 50 and 90. A zero length divides by zero.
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
                                        Kankaku = (F_Size_B * 2 * 3 - F_Size_B * Yblock_Col[Dmo_Siki]) / Yblock_Col[Dmo_Siki];
                                        Sub_Y = Oy;
                                        for (Kai_Suu = 0; (Kai_Suu < Yblock_Col[Dmo_Siki]); Kai_Suu = (Kai_Suu + 1))
                                        {
                                            if ((Kai_Suu == 0))
                                            {
                                                Sub_Y = Sub_Y + Kankaku / 2;
                                            }
                                            else
                                            {
                                                Sub_Y = Sub_Y + Kankaku + F_Size_B;
                                            }
                                            Dx = (P_Yoko - Q_Pkg + Px) * P_Over + 0.5;
                                            Dy = (Sub_Y + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 2, Red_Col, Tekisuu.Substring(T_Kugiri, 1), f, 0);
                                            T_Kugiri = T_Kugiri + 1;
                                        }
                                        Oy = Oy + F_Size_B * 2 * 3;
                                        break;
                                    // Type 3 shows the text in black with a side line inset by a
                                    // third of a character, and it advances like type 1.
                                    case 3:
                                        pot[0] = new System.Drawing.Point(((int)((Lx + Lw - Ground20))), ((int)(Ly)));
                                        pot[1] = new System.Drawing.Point(((int)((Lx + Lw - Ground20))), ((int)((Ly + (Lw * Yoko_LenW[Dmo_Siki])))));
                                        lin = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                                        gra.DrawLine(lin, pot[0], pot[1]);
                                        for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Dmo_Siki]); Kai_Suu = (Kai_Suu + 1))
                                        {
                                            Dx = (P_Yoko - Q_Pkg + Px) * P_Over + 0.5;
                                            Dy = (Oy + F_Size_B / 2 + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 2, Black_Col, Tekisuu.Substring(T_Kugiri, 1), f, 0);
                                            T_Kugiri = T_Kugiri + 1;
                                            Oy = Oy + F_Size_B * 2;
                                        }
                                        break;
                                }
                                T_Kugiri = T_Kugiri + 1;
                                if ((Yoko_LenW[Dmo_Siki + 1] > 0))
                                {
                                    Oy = Oy + (F_Size_B / 4);
                                }
                            }
                            break;
                    }
                }
                // With tiers the next row moves one column left. In block mode it stays in the
                // same column, and the gap below is 0.2 after a sentence ending in "。", otherwise
                // 0.7, plus 0.3 when numbers are shown and 0.1 when not.
                if ((comboBox2.SelectedIndex > 0))
                {
                    Q_Pkg = (Q_Pkg + Mx1);
                }
                else
                {
                    if ((Tekisuu.Substring((Tekisuu.Length - 1), 1) == "。"))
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
            // The readings use a font 0.6 times the body size. Resetting Yblock_Flg, Oy and Q_Pkg
            // replays the first pass's positions.
            f = new System.Drawing.Font(F_Name, ((int)((F_Size_B / 2 * 1.2 * P_Over + 0.5))), System.Drawing.GraphicsUnit.Pixel);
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
            Q_Pkg = (((P_Yoko - Toi_X) 
                        + (F_Size * 1.5)) 
                        + F_Size_B);
            for (Bn = 0; (Bn <= (dataGridView3.RowCount - 2)); Bn = (Bn + 1))
            {
                if ((comboBox2.SelectedIndex > 0))
                {
                    Dan_Flg = 0;
                    for (Ryo = comboBox2.SelectedIndex; (Ryo >= 1); Ryo = (Ryo - 1))
                    {
                        if ((Bn == Q_Scn[Ryo]))
                        {
                            Q_Pkg = (((P_Yoko - Toi_X) 
                                        + (F_Size * 1.5)) 
                                        + F_Size_B);
                        }
                        if (((Bn + 1) > Q_Scn[Ryo]))
                        {
                            if ((Dan_Flg == 0))
                            {
                                if ((checkBox3.Checked == true))
                                {
                                    Oy = (P_Tate - Kgr_LY - F_Size) / comboBox2.SelectedIndex * Ryo + Kgr_LY + F_Size;
                                }
                                else
                                {
                                    Oy = (P_Tate - F_Size * 2) / comboBox2.SelectedIndex * Ryo + F_Size;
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
                    // This pass treats an empty block cell as 0 instead of casting, so both passes
                    // agree only when the cells are filled.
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
                        Q_Pkg = (((P_Yoko - Toi_X) 
                                    + (F_Size * 1.5)) 
                                    + F_Size_B 
                                    + (Mx1 * (Yoko - 1)));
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
                    if ((P_Siki[i] == 2))
                    {
                        if ((dataGridView3[(i + 5), Bn].Value == null))
                        {
                            Bnkpr_Txt = "";
                            Yblock_Col[(i * 2)] = 0;
                        }
                        else
                        {
                            Bnkpr_Txt = dataGridView3[(i + 5), Bn].Value.ToString();
                            Yblock_Col[(i * 2)] = Bnkpr_Txt.Length;
                        }
                    }
                }
                if ((checkBox1.Checked == true))
                {
                    Oy = Oy + F_Size_B * 0.7 + F_Size_B / 4;
                }
                // Readings are split on "/", one piece per answer slot. Y_Yobi is the read
                // position, and a missing "/" runs to the end of the string. A row without
                // readings, or with fewer pieces than slots, leaves the remaining slots empty.
                Tekisuu = dataGridView3[1, Bn].Value.ToString();
                Josuushi_Txt = System.Convert.ToString(dataGridView3[2, Bn].Value);
                Y_Yobi = 0;
                for (Dmo_Siki = 1; (Dmo_Siki <= 7); Dmo_Siki = (Dmo_Siki + 1))
                {
                    switch (Dmo_Siki)
                    {
                        case 1:
                        case 3:
                        case 5:
                        case 7:
                            // Text runs draw nothing here but advance Oy exactly as in the first
                            // pass.
                            for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Dmo_Siki]); Kai_Suu = (Kai_Suu + 1))
                            {
                                Oy = (Oy + F_Size_B);
                            }
                            if ((Dmo_Siki < 7))
                            {
                                if ((Dmo_Siki == 1))
                                {
                                    if ((Yoko_LenW[1] > 0))
                                    {
                                        Oy = Oy + F_Size_B / 4;
                                    }
                                }
                                else
                                {
                                    if ((Yoko_LenW[(Dmo_Siki + 1)] > 0))
                                    {
                                        Oy = Oy + F_Size_B / 4;
                                    }
                                }
                            }
                            break;
                        case 2:
                        case 4:
                        case 6:
                            if ((Yoko_LenW[Dmo_Siki] > 0))
                            {
                                switch (P_Siki[(Dmo_Siki / 2)])
                                {
                                    // Type 1 slots place the piece for each box beside it, 1.15
                                    // characters to the right, with one piece per box.
                                    case 1:
                                        for (Kai_Suu = 0; (Kai_Suu < Yoko_LenW[Dmo_Siki]); Kai_Suu = (Kai_Suu + 1))
                                        {
                                            Slash_P = Josuushi_Txt.IndexOf("/", Y_Yobi);
                                            if ((Slash_P < 0))
                                            {
                                                Slash_P = Josuushi_Txt.Length;
                                            }
                                            Dx = (P_Yoko - Q_Pkg + F_Size_B * 1.15 + Px) * P_Over + 0.5;
                                            Dy = (Oy + F_Size_B + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 1, 2, Black_Col, Josuushi_Txt.Substring(Y_Yobi, (Slash_P - Y_Yobi)), f, 0);
                                            Oy = (Oy + F_Size_B * 2);
                                            Y_Yobi = System.Math.Min(Slash_P + 1, Josuushi_Txt.Length);
                                        }
                                        break;
                                    // Type 2 spreads the reading's characters evenly over the
                                    // three-square box at half size. An empty piece makes Cr1 zero
                                    // and divides by zero.
                                    case 2:
                                        Slash_P = Josuushi_Txt.IndexOf("/", Y_Yobi);
                                        if ((Slash_P < 0))
                                        {
                                            Slash_P = Josuushi_Txt.Length;
                                        }
                                        Cr1 = (Slash_P - Y_Yobi);
                                        Kankaku = (F_Size_B * 2 * 3 - F_Size_B / 2 * Cr1) / Cr1;
                                        Sub_Y = Oy + Kankaku / 2;
                                        for (; (Y_Yobi < Slash_P); Y_Yobi = (Y_Yobi + 1))
                                        {
                                            Dx = (P_Yoko - Q_Pkg + F_Size_B * 1.15 + Px) * P_Over + 0.5;
                                            Dy = (Sub_Y + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 2, Black_Col, Josuushi_Txt.Substring(Y_Yobi, 1), f, 0);
                                            Sub_Y = Sub_Y + Kankaku + F_Size_B / 2;
                                        }
                                        Oy = (Oy + F_Size_B * 2 * 3);
                                        Y_Yobi = System.Math.Min(Slash_P + 1, Josuushi_Txt.Length);
                                        break;
                                    // Type 3 prints the reading in red beside its run, spread over
                                    // the slot length.
                                    case 3:
                                        Slash_P = Josuushi_Txt.IndexOf("/", Y_Yobi);
                                        if ((Slash_P < 0))
                                        {
                                            Slash_P = Josuushi_Txt.Length;
                                        }
                                        Cr1 = (Slash_P - Y_Yobi);
                                        Kankaku = (F_Size_B * 2 * Yoko_LenW[Dmo_Siki] - F_Size_B / 2 * Cr1) / Cr1;
                                        Sub_Y = Oy + Kankaku / 2;
                                        for (; (Y_Yobi < Slash_P); Y_Yobi = (Y_Yobi + 1))
                                        {
                                            Dx = (P_Yoko - Q_Pkg + F_Size_B + Px) * P_Over + 0.5;
                                            Dy = (Sub_Y + Py) * P_Over + 0.5;
                                            fontOut(gra, ((int)(Dx)), ((int)(Dy)), P_Scn, 0, 2, Red_Col, Josuushi_Txt.Substring(Y_Yobi, 1), f, 0);
                                            Sub_Y = Sub_Y + Kankaku + F_Size_B / 2;
                                        }
                                        Oy = Oy + F_Size_B * 2 * Yoko_LenW[Dmo_Siki];
                                        Y_Yobi = System.Math.Min(Slash_P + 1, Josuushi_Txt.Length);
                                        break;
                                }
                                if ((Yoko_LenW[Dmo_Siki + 1] > 0))
                                {
                                    Oy = Oy + F_Size_B / 4;
                                }
                            }
                            break;
                    }
                }
                if ((comboBox2.SelectedIndex > 0))
                {
                    Q_Pkg = (Q_Pkg + Mx1);
                }
                else
                {
                    if ((Tekisuu.Substring((Tekisuu.Length - 1), 1) == "。"))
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
            gra.Dispose();
            pictureBox1.Refresh();
        }
        
        /// <summary>
        /// Prints through a new PrintDocument whose page handler is Mondai_Prt. The printer and
        /// paper are chosen the same way as in the preview.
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
            // Mondai_P 1 prints the question copy count, and any other value prints the answer
            // count. The cast to short truncates larger values.
            if ((Mondai_P == 1))
            {
                pr.PrinterSettings.Copies = ((short)(Mon_MSu));
            }
            else
            {
                pr.PrinterSettings.Copies = ((short)(Kai_MSu));
            }
            // Orientation follows the paper name: names containing "縦" print in portrait, all
            // others in landscape, matching the preview scale.
            if ((PaperSz.IndexOf("縦") > -1))
            {
                pr.DefaultPageSettings.Landscape = false;
            }
            else
            {
                pr.DefaultPageSettings.Landscape = true;
            }
            pr.Print();
        }
    }
}
