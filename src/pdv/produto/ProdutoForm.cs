/*
 * Product picker over the local catalogue: the constructor reads all products once, sorted by
 * description, and filtering and selection then work on that in-memory list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BranoRia.pdv.produto
{
    /// <summary>
    /// Lists the local catalogue; the product chosen is handed back in produto with DialogResult OK.
    /// </summary>
    internal class ProdutoForm : Form
    {
        public Produto produto { get; private set; }

        private List<Produto> produtos;
        private TextBox edtFiltro;
        private DataGridView dtgProdutos;
        private Button btnOk;
        private Button btnCancel;

        public ProdutoForm()
        {
            InitializeComponent();

            using (var db = new BranoRiaDbContext())
            {
                produtos = db.Produtos.OrderBy(p => p.descricao).ToList();
            }
        }

        private void filtrar()
        {
            // Narrows the list by description or code, ignoring case.
            string filtro = edtFiltro.Text.Trim().ToUpperInvariant();
            // Runs on Load and on every keystroke. An empty filter keeps every product, since
            // Contains of an empty string is true, and the projection fixes the grid's column
            // order.
            dtgProdutos.DataSource = produtos.Where(p => p.descricao.ToUpperInvariant().Contains(filtro)
                                                      || p.codigo.ToUpperInvariant().Contains(filtro))
                                             .Select(p => new { p.codigo, p.ean, p.descricao, p.unidade, p.valor_unitario, p.id })
                                             .ToList();
            // The grid regenerates its columns on each new DataSource, so hiding id and setting
            // the currency format must be repeated every time.
            dtgProdutos.Columns["id"].Visible = false;
            dtgProdutos.Columns["valor_unitario"].DefaultCellStyle.Format = "c2";
        }

        private void escolher(object sender, EventArgs e)
        {
            // With no current row, as when the filter matches nothing, OK does nothing and the
            // dialog stays open.
            if (dtgProdutos.CurrentRow == null)
            {
                return;
            }
            string id = (string)dtgProdutos.CurrentRow.Cells["id"].Value;
            produto = produtos.First(p => p.id == id);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.edtFiltro   = new TextBox { Name = "edtFiltro", Dock = DockStyle.Top, TabIndex = 0 };
            this.dtgProdutos = new DataGridView
            {
                Name = "dtgProdutos", Dock = DockStyle.Fill, TabIndex = 1, ReadOnly = true, MultiSelect = false,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            this.btnOk     = new Button { Name = "btnOk", Text = "OK", Dock = DockStyle.Right };
            this.btnCancel = new Button { Name = "btnCancel", Text = "Cancelar", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var panelBotoes = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            panelBotoes.Controls.AddRange(new Control[] { btnOk, btnCancel });

            this.Load                       += (sender, e) => filtrar();
            this.edtFiltro.TextChanged      += (sender, e) => filtrar();
            this.dtgProdutos.CellDoubleClick += new DataGridViewCellEventHandler(this.escolher);
            this.btnOk.Click                += new EventHandler(this.escolher);

            this.AcceptButton  = this.btnOk;
            this.CancelButton  = this.btnCancel;
            this.ClientSize    = new System.Drawing.Size(700, 400);
            this.Controls.AddRange(new Control[] { dtgProdutos, edtFiltro, panelBotoes });
            this.Name          = "ProdutoForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text          = "BranoRia - Produtos";
        }
    }
}
