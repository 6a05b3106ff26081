/*
 * Main window with two buttons, each opening a dialog that is modal to this window: a new sale or
 * the settings. Each using block disposes its dialog once it closes, and every click builds a
 * fresh one.
 */
using System;
using System.Windows.Forms;
using BranoRia.branoria.config;
using BranoRia.pdv.venda;

namespace BranoRia.branoria
{
    internal class MainForm : Form
    {
        private Button btnVenda;
        private Button btnConfig;

        public MainForm()
        {
            InitializeComponent();
        }

        private void btnVenda_Click(object sender, EventArgs e)
        {
            // Each VendaForm holds one sale and closes when the sale ends.
            using (var vendaForm = new VendaForm())
            {
                vendaForm.ShowDialog(this);
            }
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            using (var configForm = new ConfigForm())
            {
                configForm.ShowDialog(this);
            }
        }

        private void InitializeComponent()
        {
            this.btnVenda         = new Button { Name = "btnVenda", Text = "Nova Venda", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(150, 50) };
            this.btnConfig        = new Button { Name = "btnConfig", Text = "Configurações", Location = new System.Drawing.Point(172, 12), Size = new System.Drawing.Size(150, 50) };
            this.btnVenda.Click  += new System.EventHandler(this.btnVenda_Click);
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);

            this.ClientSize      = new System.Drawing.Size(334, 74);
            this.Controls.AddRange(new Control[] { btnVenda, btnConfig });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox     = false;
            this.Name            = "MainForm";
            this.StartPosition   = FormStartPosition.CenterScreen;
            this.Text            = "BranoRia";
        }
    }
}
