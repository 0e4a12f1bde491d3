using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The print dialog: how many question sheets (Form1.Mon_MSu) and answer sheets
    /// (Form1.Kai_MSu) to print. Anything but OK leaves both at 0, so nothing is printed.
    /// </summary>
    public partial class Form4 : Form
    {
        public Form4()
        {
            InitializeComponent();
            Form1.Mon_MSu = 0;
            Form1.Kai_MSu = 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Form1.Mon_MSu = (int)numericUpDown1.Value;
            Form1.Kai_MSu = (int)numericUpDown2.Value;
        }
    }
}
