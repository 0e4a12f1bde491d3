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
