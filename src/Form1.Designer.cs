namespace WindowsFormsApplication1
{
    partial class Form1 {

        private void M_Edit1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {

            if (this.dataGridView2.RowCount < 1) {
                Detail1.Enabled = false;
                Copy1.Enabled = false;
                LineDel1.Enabled = false;
                PDate_Del1.Enabled = false;
            } else {
                Detail1.Enabled = true;
                Copy1.Enabled = true;
                LineDel1.Enabled = true;
                if (this.dataGridView2[10, this.dataGridView2.CurrentRow.Index].Value.ToString() == "") {
                    PDate_Del1.Enabled = false;
                } else {
                    PDate_Del1.Enabled = true;
                }
            }
        }

        private void M_Edit2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {

            if (this.dataGridView3.CurrentRow.Index < this.dataGridView3.RowCount - 1) {
                Copy3.Enabled = true;
                LineDel3.Enabled = true;
            } else {
                Copy3.Enabled = false;
                LineDel3.Enabled = false;
            }

        }

        /// <summary>
        /// The list screen (panel1: groups and their question sets) and the editor (panel2), one
        /// shown at a time by Gmn_Clr.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.M_Edit1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Detail1 = new System.Windows.Forms.ToolStripMenuItem();
            this.New1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Copy1 = new System.Windows.Forms.ToolStripMenuItem();
            this.LineDel1 = new System.Windows.Forms.ToolStripMenuItem();
            this.PDate_Del1 = new System.Windows.Forms.ToolStripMenuItem();
            this.M_Edit2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Copy3 = new System.Windows.Forms.ToolStripMenuItem();
            this.LineDel3 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.button10 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.dataGridView3 = new System.Windows.Forms.DataGridView();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.M_Edit1,
            this.M_Edit2});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            //
            // M_Edit1
            //
            this.M_Edit1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Detail1,
            this.New1,
            this.Copy1,
            this.LineDel1,
            this.PDate_Del1});
            this.M_Edit1.Name = "M_Edit1";
            this.M_Edit1.Text = "編集(&E)";
            this.M_Edit1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_Edit1_MouseDown);
            this.Detail1.Name = "Detail1";
            this.Detail1.Text = "開く";
            this.Detail1.Click += (s, e) => Detail2Click();
            this.New1.Name = "New1";
            this.New1.Text = "新規作成";
            this.New1.Click += (s, e) => New1Click();
            this.Copy1.Name = "Copy1";
            this.Copy1.Text = "コピー";
            this.Copy1.Click += (s, e) => M_Copy();
            this.LineDel1.Name = "LineDel1";
            this.LineDel1.Text = "削除";
            this.LineDel1.Click += (s, e) => Mondai_G_Del();
            this.PDate_Del1.Name = "PDate_Del1";
            this.PDate_Del1.Text = "印刷日の削除";
            this.PDate_Del1.Click += (s, e) => PDate_Del();
            //
            // M_Edit2
            //
            this.M_Edit2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Copy3,
            this.LineDel3});
            this.M_Edit2.Name = "M_Edit2";
            this.M_Edit2.Text = "編集(&E)";
            this.M_Edit2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_Edit2_MouseDown);
            this.Copy3.Name = "Copy3";
            this.Copy3.Text = "行のコピー";
            this.Copy3.Click += (s, e) => S_Copy();
            this.LineDel3.Name = "LineDel3";
            this.LineDel3.Text = "行の削除";
            this.LineDel3.Click += (s, e) => S_G_Del();
            //
            // panel1: the list screen
            //
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.Controls.Add(this.dataGridView2);
            this.panel1.Controls.Add(this.button10);
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.button6);
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 616);
            //
            // dataGridView1: the groups (0 number, 1 folder name)
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.ColumnCount = 2;
            this.dataGridView1.Columns[0].HeaderText = "No";
            this.dataGridView1.Columns[0].Width = 40;
            this.dataGridView1.Columns[1].HeaderText = "グループ";
            this.dataGridView1.Columns[1].Width = 170;
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(231, 540);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            this.dataGridView1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView1_RowsRemoved);
            //
            // dataGridView2: the question sets (0 number, 1 title, 2 second text, 3 paper, 4 layout,
            // 5 check flags, 6 size %, 7 question label, 8 name label, 9 file name, 10 print date)
            //
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.MultiSelect = false;
            this.dataGridView2.ColumnCount = 11;
            this.dataGridView2.Columns[0].HeaderText = "No";
            this.dataGridView2.Columns[0].Width = 40;
            this.dataGridView2.Columns[1].HeaderText = "タイトル";
            this.dataGridView2.Columns[1].Width = 250;
            this.dataGridView2.Columns[2].HeaderText = "メモ";
            this.dataGridView2.Columns[2].Width = 160;
            this.dataGridView2.Columns[3].HeaderText = "用紙";
            this.dataGridView2.Columns[3].Width = 70;
            this.dataGridView2.Columns[4].HeaderText = "形式";
            this.dataGridView2.Columns[4].Width = 70;
            for (int i = 5; i <= 9; i++) this.dataGridView2.Columns[i].Visible = false;
            this.dataGridView2.Columns[10].HeaderText = "印刷日";
            this.dataGridView2.Columns[10].Width = 90;
            this.dataGridView2.Location = new System.Drawing.Point(255, 12);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Size = new System.Drawing.Size(713, 540);
            this.dataGridView2.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellDoubleClick);
            this.dataGridView2.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView2_RowsAdded);
            this.dataGridView2.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView2_RowsRemoved);
            //
            // button10, button7, button6
            //
            this.button10.Location = new System.Drawing.Point(12, 562);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(110, 30);
            this.button10.Text = "グループ作成";
            this.button10.Click += new System.EventHandler(this.button10_Click);
            this.button7.Location = new System.Drawing.Point(133, 562);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(110, 30);
            this.button7.Text = "グループ削除";
            this.button7.Click += new System.EventHandler(this.button7_Click);
            this.button6.Location = new System.Drawing.Point(255, 562);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(110, 30);
            this.button6.Text = "新規作成";
            this.button6.Click += (s, e) => New2Click();
            //
            // panel2: the editor
            //
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.textBox2);
            this.panel2.Controls.Add(this.textBox3);
            this.panel2.Controls.Add(this.textBox4);
            this.panel2.Controls.Add(this.comboBox1);
            this.panel2.Controls.Add(this.comboBox2);
            this.panel2.Controls.Add(this.numericUpDown1);
            this.panel2.Controls.Add(this.checkBox1);
            this.panel2.Controls.Add(this.checkBox2);
            this.panel2.Controls.Add(this.checkBox3);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.button4);
            this.panel2.Controls.Add(this.button5);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.textBox5);
            this.panel2.Controls.Add(this.dataGridView3);
            this.panel2.Location = new System.Drawing.Point(0, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1000, 616);
            this.panel2.Visible = false;
            //
            // textBox1 (title), textBox2, textBox3 (question label), textBox4 (name label)
            //
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(480, 23);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox2.Location = new System.Drawing.Point(12, 40);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(480, 23);
            this.textBox3.Location = new System.Drawing.Point(12, 68);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(480, 23);
            this.textBox3.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox4.Location = new System.Drawing.Point(12, 96);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(230, 23);
            this.textBox4.TextChanged += new System.EventHandler(this.textBox4_TextChanged);
            //
            // comboBox1 (paper), comboBox2 (layout: index = tier count), numericUpDown1 (size %)
            //
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(12, 128);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(110, 23);
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Items.AddRange(new object[] {
            "標準",
            "１段組",
            "２段組",
            "３段組",
            "４段組",
            "５段組"});
            this.comboBox2.Location = new System.Drawing.Point(130, 128);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(100, 23);
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.numericUpDown1.Location = new System.Drawing.Point(240, 128);
            this.numericUpDown1.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numericUpDown1.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numericUpDown1.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(60, 23);
            this.numericUpDown1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.numericUpDown1_MouseUp);
            //
            // checkBox1 (question numbers), checkBox2 (tier divider lines), checkBox3 (horizontal
            // header on a 縦 paper)
            //
            this.checkBox1.Location = new System.Drawing.Point(12, 160);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(95, 24);
            this.checkBox1.Text = "問題番号";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.checkBox2.Location = new System.Drawing.Point(110, 160);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(120, 24);
            this.checkBox2.Text = "段の区切り線";
            this.checkBox2.CheckedChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.checkBox3.Location = new System.Drawing.Point(240, 160);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(130, 24);
            this.checkBox3.Text = "見出しを横書き";
            this.checkBox3.CheckedChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            //
            // button1 (save), button2 (print), button3 (return), button4 (append 。), button5
            //
            this.button1.Location = new System.Drawing.Point(12, 195);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 30);
            this.button1.Text = "保存";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Location = new System.Drawing.Point(100, 195);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 30);
            this.button2.Text = "印刷";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button3.Location = new System.Drawing.Point(188, 195);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 30);
            this.button3.Text = "戻る";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button4.Location = new System.Drawing.Point(276, 195);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(100, 30);
            this.button4.Text = "。を付ける";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.button5.Name = "button5";
            this.button5.Visible = false;
            //
            // label9 (message)
            //
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Location = new System.Drawing.Point(12, 235);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(480, 40);
            //
            // pictureBox1 (preview): Mondai_Dsp places and sizes it from y = 323
            //
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Location = new System.Drawing.Point(72, 323);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(189, 267);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            //
            // textBox5 (edit box of the current dataGridView3 cell)
            //
            this.textBox5.Location = new System.Drawing.Point(520, 12);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(464, 23);
            this.textBox5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox5_KeyDown);
            //
            // dataGridView3: the questions (0 number, 1 sentence, 2 readings, 3 running total, 5
            // question count, 6-8 bracket texts, 9 length, 10-16 runs, 17 line, 18 place in the
            // line, 19-21 bracket kinds)
            //
            this.dataGridView3.AllowUserToAddRows = false;
            this.dataGridView3.AllowUserToDeleteRows = false;
            this.dataGridView3.ReadOnly = true;
            this.dataGridView3.RowHeadersVisible = false;
            this.dataGridView3.MultiSelect = false;
            this.dataGridView3.ColumnCount = 22;
            this.dataGridView3.Columns[0].HeaderText = "No";
            this.dataGridView3.Columns[0].Width = 35;
            this.dataGridView3.Columns[1].HeaderText = "問題";
            this.dataGridView3.Columns[1].Width = 220;
            this.dataGridView3.Columns[2].HeaderText = "読み";
            this.dataGridView3.Columns[2].Width = 140;
            this.dataGridView3.Columns[3].HeaderText = "累計";
            this.dataGridView3.Columns[3].Width = 45;
            for (int i = 4; i <= 21; i++) this.dataGridView3.Columns[i].Visible = false;
            this.dataGridView3.Location = new System.Drawing.Point(520, 40);
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.Size = new System.Drawing.Size(464, 560);
            this.dataGridView3.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView3_CellClick);
            this.dataGridView3.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView3_RowsAdded);
            this.dataGridView3.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView3_RowsRemoved);
            //
            // Form1
            //
            this.ClientSize = new System.Drawing.Size(1000, 640);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "漢字テスト作成";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem M_Edit1;
        private System.Windows.Forms.ToolStripMenuItem Detail1;
        private System.Windows.Forms.ToolStripMenuItem New1;
        private System.Windows.Forms.ToolStripMenuItem Copy1;
        private System.Windows.Forms.ToolStripMenuItem LineDel1;
        private System.Windows.Forms.ToolStripMenuItem PDate_Del1;
        private System.Windows.Forms.ToolStripMenuItem M_Edit2;
        private System.Windows.Forms.ToolStripMenuItem Copy3;
        private System.Windows.Forms.ToolStripMenuItem LineDel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridView dataGridView3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
