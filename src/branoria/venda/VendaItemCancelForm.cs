/*
 * Small modal dialog built in code; OK and Cancel close it through their DialogResult.
 */
using System.Windows.Forms;

namespace BranoRia.branoria.venda
{
    /// <summary>
    /// Receives the sale's item count in numero and hands back the chosen item number (1 to that
    /// count) with DialogResult OK.
    /// </summary>
    internal class VendaItemCancelForm : Form
    {
        private NumericUpDown edtNumero;
        private Button btnOk;
        private Button btnCancel;

        public VendaItemCancelForm()
        {
            InitializeComponent();
        }

        public int numero
        {
            get { return (int)edtNumero.Value; }
            // Only Maximum is set; the value starts at Minimum 1, so the getter gives 1 unless the
            // user changes it.
            set { edtNumero.Maximum = value; }
        }

        private void InitializeComponent()
        {
            var labelNumero = new Label { Text = "Número do item:", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            this.edtNumero  = new NumericUpDown { Name = "edtNumero", Location = new System.Drawing.Point(120, 12), Width = 80, Minimum = 1, Maximum = 1 };
            this.btnOk      = new Button { Name = "btnOk", Text = "OK", Location = new System.Drawing.Point(44, 50), DialogResult = DialogResult.OK };
            this.btnCancel  = new Button { Name = "btnCancel", Text = "Cancelar", Location = new System.Drawing.Point(125, 50), DialogResult = DialogResult.Cancel };

            this.AcceptButton    = this.btnOk;
            this.CancelButton    = this.btnCancel;
            this.ClientSize      = new System.Drawing.Size(214, 85);
            this.Controls.AddRange(new Control[] { labelNumero, edtNumero, btnOk, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox     = false;
            this.MinimizeBox     = false;
            this.Name            = "VendaItemCancelForm";
            this.StartPosition   = FormStartPosition.CenterParent;
            this.Text            = "Cancelar Item";
        }
    }
}
