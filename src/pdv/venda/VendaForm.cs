/*
 * Runs one point-of-sale sale: it keeps the sale saved in the database as items are added or
 * removed, and at closing it generates the NFCe and prints the receipt as raw strings sent to the
 * configured printer. The form creates a single Venda and a VendaNFCe310 built on that same
 * object. The sale is inserted on Load, and every later change updates it and then rebinds the
 * grid and total through InitDataGridView. Products come from the code box (looked up by codigo,
 * then ean) or from the product dialog, and both paths go through registerItem. Closing numbers
 * the sale, generates the NFCe, saves it, then prints the header, the items and the footer in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BranoRia.calrivio.common;
using BranoRia.calrivio.pdv;
using BranoRia.branoria.venda;
using BranoRia.pdv.produto;

namespace BranoRia.pdv.venda
{
    public class VendaForm : Form
    {
        /// <summary>
        /// The one sale this window edits. Every handler reads and changes this instance, and each
        /// database call attaches it to a fresh context.
        /// </summary>
        private Venda venda;
        /// <summary>
        /// Read once from the settings at construction, so a change to the setting only takes
        /// effect in a new window.
        /// </summary>
        private readonly string printerName;
        /// <summary>
        /// Built over the same Venda instance, so the NFCe data and the footer strings reflect the
        /// items and number present when they are called.
        /// </summary>
        private VendaNFCe310 vendaNFCe;
        private IContainer components;
        private DataGridView dtgItensVenda;
        private Panel panelHeader;
        private TextBox edtQtd;
        private Label label5;
        private TextBox edtValorTotal;
        private Label label4;
        private TextBox edtValorUnitario;
        private Label label3;
        private Label label2;
        private TextBox edtProduto;
        private TextBox edtCodigo;
        private Panel panelOperations;
        private Panel panelFooter;
        private Button btnProduto;
        private Button btnCancelarItem;
        private Button btnEncerrarVenda;
        private Button btnSair;
        private Panel panel1;
        private TextBox txtValorTotal;

        /// <summary>
        /// The sale object exists from construction, but it reaches the database only when
        /// VendaForm_Load runs.
        /// </summary>
        public VendaForm()
        {
            InitializeComponent();

            printerName = Properties.Settings.Default.printer_name;
            venda       = new Venda();
            vendaNFCe   = new VendaNFCe310(venda);
        }

        /// <summary>
        /// Resets the entry fields and puts the quantity back to 1, the same default the designer
        /// gives edtQtd.
        /// </summary>
        private void clearInterface()
        {
            edtCodigo.Clear();
            edtProduto.Clear();
            edtQtd.Clear();
            edtValorUnitario.Clear();
            edtValorTotal.Clear();

            edtQtd.Text = "1";
        }

        /*
         * Impressão do cabeçalho
         */
        private void PrintHeader()
        {
            string empresaNomeFantasia = "LOJA EXEMPLO";
            string empresaCNPJ         = "00.000.000/0001-00";
            string empresaIE           = "IE: 00.000.000-0";
            string empresaRazaoSocial  = "LOJA EXEMPLO - ME";
            string empresaEndereco1    = "Rua Exemplo, 100 Centro";
            string empresaEndereco2    = "CIDADE/UF - 00000-000";
            string empresaTelefones    = "Fone: 00 0 0000 0000";

            // The shop data is passed as arguments, so printEpson only arranges it and adds the
            // control codes between the parts.
            printEpson(empresaNomeFantasia, empresaCNPJ, empresaIE, empresaRazaoSocial, empresaEndereco1, empresaEndereco2,
                       empresaTelefones);
        }

        /// <summary>
        /// Each SendStringToPrinter call sends one piece. The first piece sets up the printer
        /// before any text goes out, and the last line prints the column titles that printItem's
        /// two lines per item line up under.
        /// </summary>
        private void printEpson(string empresaNomeFantasia,
                                              string empresaCNPJ,
                                              string empresaIE,
                                              string
                                                  empresaRazaoSocial,
                                              string empresaEndereco1,
                                              string empresaEndereco2,
                                              string empresaTelefones)
        {
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eInit + Epson.eISO8859Latin2 + Epson.eCentre);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eEmpheOn + empresaNomeFantasia + Epson.eEmpheOff + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eFontB + empresaCNPJ + Epson.eDbStrkOn + " " + empresaRazaoSocial + Epson.eDbStrkOff + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, empresaEndereco1 + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, empresaEndereco2 + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, empresaTelefones + " - " + empresaIE + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eFontB + Epson.eDbStrkOn + "Documento Auxiliar de Nota Fiscal de Consumidor Eletrônica" + Epson.eDbStrkOff + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eLeft + "### Código  Descrição   Qtd   Und   Valor Unitário   Valor Total" + Epson.eLF);
        }

        /*
         * Impressão dos itens do carrinho de compras
         */
        private void printItem(Item item)
        {
            // The item number is padded to three digits, so item 7 prints as 007. The code is
            // right-aligned in 9 columns and the description left-aligned in 50.
            RawPrinterHelper.SendStringToPrinter(printerName,
                                                 string.Format("{0,-3:000} {1,9} {2,-50}", item.numero,
                                                               item.produto.codigo,
                                                               item.produto.descricao) + Epson.eLF);
            // The second line shows the quantity with three decimals, the unit, and the unit and
            // total values with two decimals, each value right-aligned in 20 columns.
            RawPrinterHelper.SendStringToPrinter(printerName,
                                                 Epson.eEmpheOn + string.Format("{0,-14:N3} {1,-5} X {2,20:N2} {3,20:N2}",
                                                                                item.quantidade, item.produto.unidade,
                                                                                item.valor_unitario,
                                                                                item.valor_total)
                                                 + Epson.eEmpheOff + Epson.eLF);
        }

        /// <summary>
        /// Prints the QR code from the link given by vendaNFCe. The three setup strings go first,
        /// then the data with its length, then eQRCodeEnds.
        /// </summary>
        private void PrintQRCode()
        {
            string linkQRCode   = vendaNFCe.getLinkQRCode();
            // The length sent is the link length plus 3. It is split into a low byte and a high
            // byte. For example, a 300-character link gives 303, so dL is 47 and dH is 1.
            int    qrCodeDataLen = linkQRCode.Length + 3;
            var    dL            = (byte)(qrCodeDataLen % 256);
            var    dH            = (byte)(qrCodeDataLen / 256);

            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eQRCodeModel2);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eQRCodeModule4);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eQRCodeErrCrM);

            // The two length bytes go out low byte first, between eQRCodeDataIni and
            // eQRCodeDataEnd, followed by the link itself.
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eQRCodeDataIni + Convert.ToChar(dL) + Convert.ToChar(dH) + Epson.eQRCodeDataEnd + linkQRCode);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eQRCodeEnds);
        }

        /// <summary>
        /// Reads every NFCe value up front, then prints the totals, the payment, the lookup block,
        /// the QR code, the tax lines and the cut, in that order.
        /// </summary>
        private void PrintFooter(string nfce_ass)
        {
            // Each value comes from vendaNFCe, so this must run after gerarNFCe has filled the
            // NFCe for this sale.
            string chaveAcessoFormatada    = vendaNFCe.getChaveAcessoFormatada();
            string nfceNumero              = vendaNFCe.getNFCeNumero();
            string nfceSerieFormatada      = vendaNFCe.getNFCeSerieFormatada();
            string nfceDataEmissao         = vendaNFCe.getNFCeDataEmissao();
            string nfceProtAutorizacao     = vendaNFCe.getNFCeProtAutorizacaoFormatado();
            string nfceProtAutorizacaoData = vendaNFCe.getNFCeDataAutorizacao();

            // Itens
            RawPrinterHelper.SendStringToPrinter(printerName,
                                                 Epson.eLeft + string.Format("{0,-60} {1,3:000}", "QTD TOTAL DE ITEM(NS):",
                                                                             venda.itens.Count) + Epson.eLF);
            // The sale total is printed twice, here and as the cash payment line below, so the
            // amount paid always equals the total.
            RawPrinterHelper.SendStringToPrinter(printerName,
                                                 Epson.eLeft + Epson.eEmpheOn + string.Format("{0,-48} {1,15:N2}", "VALOR TOTAL R$",
                                                                                 venda.valorTotal())
                                                               + Epson.eEmpheOff + Epson.eLF);

            // Forma(s) de pagamento
            RawPrinterHelper.SendStringToPrinter(printerName,
                                                 Epson.eLeft + string.Format("{0,-53} {1,-10}", "FORMA DE PAGAMENTO",
                                                                             "VALOR PAGO") + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName,
                                                 Epson.eLeft + Epson.eEmpheOn + string.Format("{0,-48} {1,15:N2}", "DINHEIRO",
                                                                                 venda.valorTotal())
                                                               + Epson.eEmpheOff + Epson.eLF);

            // Código de Barras
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eCentre);
            RawPrinterHelper.SendStringToPrinter(printerName, "Consulta pela chave de acesso em:" + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eFontB);
            RawPrinterHelper.SendStringToPrinter(printerName, vendaNFCe.getNFCeURLConsulta() + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, chaveAcessoFormatada + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eFontA);
            RawPrinterHelper.SendStringToPrinter(printerName, "CONSUMIDOR NÃO IDENTIFICADO" + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName,
                                                 "NFCe No." + nfceNumero + " Série " + nfceSerieFormatada + " " + nfceDataEmissao + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName,
                                                 "Protocolo de Autorização: " + nfceProtAutorizacao + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, "Data da Autorização " + nfceProtAutorizacaoData + Epson.eLF);
            // The QR code is printed while the centring set above is still the last alignment
            // sent.
            PrintQRCode();

            // Tributos
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eFontB + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, "Valor Aprox. dos tributos R$ 10,00(35,52%). Fonte IBPT" + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, "Tributos Totais Incidentais(Lei Federal 12.741/12) R$ 10,00" + Epson.eLF);
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eFontA);

            // Rodapé
            RawPrinterHelper.SendStringToPrinter(printerName, "SIS1 - www.fornecedor.example" + Epson.eLF);
            // eCut is the last string sent for the receipt.
            RawPrinterHelper.SendStringToPrinter(printerName, Epson.eCut);
        }

        /// <summary>
        /// Removes the item at the given list index. When RemItem returns null, nothing is saved or
        /// refreshed.
        /// </summary>
        private void cancelarItem(int posItem)
        {
            Item itemRemovido = venda.RemItem(posItem);

            if (itemRemovido != null)
            {
                using (var db = new BranoRiaDbContext())
                {
                    // The sale is attached first, with the item already gone from its list. The
                    // removed item is then attached and marked for deletion, so SaveChanges
                    // deletes its row.
                    db.Vendas.Update(venda);
                    db.Remove(itemRemovido);
                    db.SaveChanges();
                }

                // The item fields return to their defaults, and the cancel button is disabled once
                // the grid is empty.
                InitDataGridView();

                edtCodigo.Clear();
                edtCodigo.Focus();

                edtProduto.Clear();
                edtQtd.Text          = "1";
                edtValorUnitario.Text = "0,00";
                edtValorTotal.Text    = "0,00";

                btnCancelarItem.Enabled = dtgItensVenda.Rows.Count > 0;
            }
        }

        /// <summary>
        /// Shows the product in the header fields, checks the quantity, then adds the item and
        /// saves the sale. Both the code lookup and the product dialog reach this method.
        /// </summary>
        private void registerItem(Produto produtoNovo)
        {
            edtProduto.Text       = produtoNovo.descricao + " " + produtoNovo.unidade;
            // The unit price shows even when the quantity then fails to parse. In that case
            // nothing is added.
            edtValorUnitario.Text = String.Format("{0:C}", produtoNovo.valor_unitario);
            // A quantity that is not a number adds nothing: a beep, and the quantity is selected to
            // be retyped.
            decimal quantidade;
            if (!decimal.TryParse(edtQtd.Text, out quantidade))
            {
                System.Media.SystemSounds.Beep.Play();
                edtValorTotal.Clear();
                edtQtd.SelectAll();
                edtQtd.Focus();
                return;
            }
            // For example, a quantity of 3 at 2.50 shows 7.50.
            edtValorTotal.Text    = String.Format("{0:C}", quantidade * produtoNovo.valor_unitario);

            // A product already in the sale is referenced through the same instance, so the
            // Update below tracks it once.
            produtoNovo = venda.itens.Select(i => i.produto).FirstOrDefault(p => p.id == produtoNovo.id) ?? produtoNovo;

            using (var db = new BranoRiaDbContext())
            {
                // The quantity goes to AddItem as the text typed, not as the parsed decimal.
                venda.AddItem(produtoNovo, edtQtd.Text, produtoNovo.valor_unitario);
                db.Vendas.Update(venda);
                db.SaveChanges();
            }

            // The grid is rebound after the save, so it shows the list as Venda now holds it.
            InitDataGridView();

            edtCodigo.Clear();
            edtCodigo.Focus();

            btnCancelarItem.Enabled = dtgItensVenda.Rows.Count > 0;
        }

        /// <summary>
        /// Reached from the button and from F7. With a zero total, nothing is generated or printed
        /// and the window just closes.
        /// </summary>
        private void btnEncerrar_Click(object sender, EventArgs e)
        {
            if (venda.valorTotal() > 0)
            {
                // Pegar o último número da NFCe gerada
                decimal nfce_ultimo_numero = decimal.Parse(Properties.Settings.Default.nfce_ultimo_numero);

                venda.data   = DateTime.Now;
                // The sale number is one more than the last number kept in the settings, so a
                // saved 41 gives sale 42.
                venda.numero = nfce_ultimo_numero + 1;

                try
                {
                    var nfce_ass = vendaNFCe.gerarNFCe();
                    // The setting is advanced only after gerarNFCe returns. If gerarNFCe throws,
                    // the next attempt reuses the same number.
                    Properties.Settings.Default.nfce_ultimo_numero = venda.numero.ToString();
                    Properties.Settings.Default.Save();

                    using (var db = new BranoRiaDbContext())
                    {
                        db.Vendas.Update(venda);
                        db.SaveChanges();
                    }

                    // Printing happens after the save. Any exception from generation, saving or
                    // printing is shown in a message box, and the window still closes.
                    PrintHeader();

                    foreach (var item in venda.itens)
                    {
                        printItem(item);
                    }

                    PrintFooter(nfce_ass);
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                    MessageBox.Show(exception.Message);
                }
            }

            Close();
        }

        /// <summary>
        /// Clearing DataSource first forces the columns to be generated again from venda.itens. For
        /// that reason the four removals and the layout below must run on every call.
        /// </summary>
        private void InitDataGridView()
        {
            dtgItensVenda.DataSource = null;
            dtgItensVenda.DataSource = venda.itens;

            // Columns.Remove by name throws when the column is absent, so these names must match
            // properties of the item type.
            dtgItensVenda.Columns.Remove("id");
            dtgItensVenda.Columns.Remove("venda");
            dtgItensVenda.Columns.Remove("venda_id");
            dtgItensVenda.Columns.Remove("produto_id");

            dtgItensVenda.Columns["numero"].DisplayIndex               = 0;
            dtgItensVenda.Columns["numero"].HeaderText                 = "###";
            dtgItensVenda.Columns["numero"].Width                      = 60;
            dtgItensVenda.Columns["numero"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dtgItensVenda.Columns["produto"].DisplayIndex    = 1;
            dtgItensVenda.Columns["produto"].HeaderText      = "Produto";
            dtgItensVenda.Columns["produto"].Width           = 300;
            dtgItensVenda.Columns["produto"].AutoSizeMode    = DataGridViewAutoSizeColumnMode.Fill;

            dtgItensVenda.Columns["quantidade"].DisplayIndex               = 2;
            dtgItensVenda.Columns["quantidade"].HeaderText                 = "QTD";
            dtgItensVenda.Columns["quantidade"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dtgItensVenda.Columns["valor_unitario"].DisplayIndex               = 3;
            dtgItensVenda.Columns["valor_unitario"].HeaderText                 = "Valor Unitário";
            dtgItensVenda.Columns["valor_unitario"].DefaultCellStyle.Format    = "c2";
            dtgItensVenda.Columns["valor_unitario"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dtgItensVenda.Columns["valor_total"].DisplayIndex               = 4;
            dtgItensVenda.Columns["valor_total"].HeaderText                 = "Valor Total";
            dtgItensVenda.Columns["valor_total"].DefaultCellStyle.Format    = "c2";
            dtgItensVenda.Columns["valor_total"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dtgItensVenda.DefaultCellStyle.Font = new System.Drawing.Font("Calibri", 14F,
                                                                          System.Drawing.FontStyle.Bold);
            dtgItensVenda.DefaultCellStyle.ForeColor = System.Drawing.Color.RoyalBlue;

            // The large footer total is refreshed here, so it changes every time the grid is
            // rebound.
            txtValorTotal.Text = String.Format("{0:C}", venda.valorTotal());
        }


        /// <summary>
        /// Inserting the sale at load gives it a stored row, which the Update calls in
        /// registerItem, cancelarItem and btnEncerrar_Click rely on.
        /// </summary>
        private void VendaForm_Load(object sender, EventArgs e)
        {
            using (var db = new BranoRiaDbContext())
            {
                db.Vendas.Add(venda);
                db.SaveChanges();
            }

            InitDataGridView();
        }

        /// <summary>
        /// Runs when focus leaves the code box. A blank box does nothing.
        /// </summary>
        private void edtCodigo_Leave(object sender, EventArgs e)
        {
            List<Produto> produtosPDV = null;

            if (!string.IsNullOrWhiteSpace(edtCodigo.Text))
            {
                using (var db = new BranoRiaDbContext())
                {
                    // Looks up the product by codigo first, then by ean. When several products
                    // match, the first one returned is used.
                    produtosPDV = db.Produtos.Where(prod => prod.codigo == edtCodigo.Text).ToList();
                    if (produtosPDV.Count == 0 || produtosPDV == null)
                    {
                        produtosPDV = db.Produtos.Where(prod => prod.ean == edtCodigo.Text).ToList();
                        if (produtosPDV.Count == 0 || produtosPDV == null)
                        {
                            // When neither lookup finds a product, the code is selected and focus
                            // returns to the box so it can be retyped.
                            System.Media.SystemSounds.Beep.Play();
                            edtProduto.Clear();
                            edtValorUnitario.Clear();
                            edtValorTotal.Clear();

                            edtCodigo.SelectAll();
                            edtCodigo.Focus();
                        }
                    }
                }

                if (produtosPDV != null && produtosPDV.Count > 0)
                    registerItem(produtosPDV[0]);
            }
        }

        private void btnProduto_Click(object sender, EventArgs e)
        {
            using (var produtoForm = new ProdutoForm())
            {
                var produtoResult = produtoForm.ShowDialog();

                if (produtoResult == DialogResult.OK)
                {
                    registerItem(produtoForm.produto);
                }
            }
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so these keys reach the form whichever control
        /// has focus.
        /// </summary>
        private void VendaForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F3:
                    // PerformClick respects the button's Enabled state, so F3 does nothing while
                    // the sale has no items. F7, F9 and F12 call their handlers directly.
                    btnCancelarItem.PerformClick();
                    break;
                case Keys.F7:
                    btnEncerrar_Click(null, null);
                    break;
                case Keys.F9:
                    btnProduto_Click(null, null);
                    break;
                case Keys.F12:
                    btnSair_Click(null, null);
                    break;
            }
        }

        private void btnCancelarItem_Click(object sender, EventArgs e)
        {
            // The dialog starts with the item count, and after OK its numero holds the item the
            // user chose.
            using (var cancelarItemForm = new VendaItemCancelForm
            {
                numero = venda.itens.Count
            })
            {
                var cancelarItemResult = cancelarItemForm.ShowDialog();

                if (cancelarItemResult == DialogResult.OK)
                {
                    // The dialog receives the item count and returns a 1-based number. The list is
                    // kept newest first, so item n of a sale of c items is at index c - n.
                    int posItem = venda.itens.Count - cancelarItemForm.numero;
                    // The item is read only to show its description in the confirmation.
                    // cancelarItem removes it by the same index.
                    var item = venda.itens.ElementAt(posItem);

                    string mensagem = $"Tem certeza que deseja remover o item da venda?\r{item.produto.descricao}";

                    if (MessageBox.Show(mensagem, @"Confirmação", MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        cancelarItem(posItem);
                    }
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container before the base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Builds the layout: the operations panel on the left, the entry header on top, the footer
        /// total at the bottom and the item grid filling the rest. It wires Leave on the code box
        /// to the lookup, and sets KeyPreview so the function keys work.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VendaForm));
            this.dtgItensVenda = new System.Windows.Forms.DataGridView();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.edtQtd = new System.Windows.Forms.TextBox();
            this.edtCodigo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.edtValorTotal = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.edtValorUnitario = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.edtProduto = new System.Windows.Forms.TextBox();
            this.panelOperations = new System.Windows.Forms.Panel();
            this.btnProduto = new System.Windows.Forms.Button();
            this.btnSair = new System.Windows.Forms.Button();
            this.btnEncerrarVenda = new System.Windows.Forms.Button();
            this.btnCancelarItem = new System.Windows.Forms.Button();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtValorTotal = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dtgItensVenda)).BeginInit();
            this.panelHeader.SuspendLayout();
            this.panelOperations.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtgItensVenda
            // 
            this.dtgItensVenda.AllowUserToAddRows = false;
            this.dtgItensVenda.AllowUserToDeleteRows = false;
            this.dtgItensVenda.AllowUserToResizeColumns = false;
            this.dtgItensVenda.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dtgItensVenda.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dtgItensVenda.BackgroundColor = System.Drawing.Color.White;
            this.dtgItensVenda.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dtgItensVenda.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dtgItensVenda.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgItensVenda.Location = new System.Drawing.Point(184, 83);
            this.dtgItensVenda.MultiSelect = false;
            this.dtgItensVenda.Name = "dtgItensVenda";
            this.dtgItensVenda.ReadOnly = true;
            this.dtgItensVenda.RowHeadersVisible = false;
            this.dtgItensVenda.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dtgItensVenda.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgItensVenda.Size = new System.Drawing.Size(824, 586);
            this.dtgItensVenda.TabIndex = 5;
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelHeader.Controls.Add(this.edtQtd);
            this.panelHeader.Controls.Add(this.edtCodigo);
            this.panelHeader.Controls.Add(this.label5);
            this.panelHeader.Controls.Add(this.edtValorTotal);
            this.panelHeader.Controls.Add(this.label4);
            this.panelHeader.Controls.Add(this.edtValorUnitario);
            this.panelHeader.Controls.Add(this.label3);
            this.panelHeader.Controls.Add(this.label2);
            this.panelHeader.Controls.Add(this.edtProduto);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(184, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(824, 83);
            this.panelHeader.TabIndex = 0;
            // 
            // edtQtd
            // 
            this.edtQtd.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtQtd.ForeColor = System.Drawing.Color.RoyalBlue;
            this.edtQtd.Location = new System.Drawing.Point(567, 29);
            this.edtQtd.Name = "edtQtd";
            this.edtQtd.Size = new System.Drawing.Size(51, 31);
            this.edtQtd.TabIndex = 2;
            this.edtQtd.Text = "1";
            this.edtQtd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edtCodigo
            // 
            this.edtCodigo.AcceptsReturn = true;
            this.edtCodigo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.edtCodigo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtCodigo.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtCodigo.Location = new System.Drawing.Point(287, 12);
            this.edtCodigo.Name = "edtCodigo";
            this.edtCodigo.Size = new System.Drawing.Size(274, 14);
            this.edtCodigo.TabIndex = 0;
            this.edtCodigo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtCodigo.Leave += new System.EventHandler(this.edtCodigo_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.LightGray;
            this.label5.Location = new System.Drawing.Point(757, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 15);
            this.label5.TabIndex = 32;
            this.label5.Text = "Valor Total";
            // 
            // edtValorTotal
            // 
            this.edtValorTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtValorTotal.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtValorTotal.ForeColor = System.Drawing.Color.RoyalBlue;
            this.edtValorTotal.Location = new System.Drawing.Point(717, 29);
            this.edtValorTotal.Margin = new System.Windows.Forms.Padding(5);
            this.edtValorTotal.Name = "edtValorTotal";
            this.edtValorTotal.Size = new System.Drawing.Size(102, 31);
            this.edtValorTotal.TabIndex = 4;
            this.edtValorTotal.Text = "0,00";
            this.edtValorTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.LightGray;
            this.label4.Location = new System.Drawing.Point(633, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 15);
            this.label4.TabIndex = 31;
            this.label4.Text = "Valor Unitário";
            // 
            // edtValorUnitario
            // 
            this.edtValorUnitario.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtValorUnitario.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtValorUnitario.ForeColor = System.Drawing.Color.RoyalBlue;
            this.edtValorUnitario.Location = new System.Drawing.Point(621, 29);
            this.edtValorUnitario.Margin = new System.Windows.Forms.Padding(0);
            this.edtValorUnitario.Name = "edtValorUnitario";
            this.edtValorUnitario.Size = new System.Drawing.Size(91, 31);
            this.edtValorUnitario.TabIndex = 3;
            this.edtValorUnitario.Text = "0,00";
            this.edtValorUnitario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.LightGray;
            this.label3.Location = new System.Drawing.Point(564, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 15);
            this.label3.TabIndex = 30;
            this.label3.Text = "Qtd";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.LightGray;
            this.label2.Location = new System.Drawing.Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 15);
            this.label2.TabIndex = 29;
            this.label2.Text = "Produto";
            // 
            // edtProduto
            // 
            this.edtProduto.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtProduto.ForeColor = System.Drawing.Color.RoyalBlue;
            this.edtProduto.Location = new System.Drawing.Point(6, 29);
            this.edtProduto.Name = "edtProduto";
            this.edtProduto.Size = new System.Drawing.Size(555, 31);
            this.edtProduto.TabIndex = 1;
            this.edtProduto.Tag = "";
            // 
            // panelOperations
            // 
            this.panelOperations.BackColor = System.Drawing.Color.RoyalBlue;
            this.panelOperations.Controls.Add(this.btnProduto);
            this.panelOperations.Controls.Add(this.btnSair);
            this.panelOperations.Controls.Add(this.btnEncerrarVenda);
            this.panelOperations.Controls.Add(this.btnCancelarItem);
            this.panelOperations.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelOperations.Location = new System.Drawing.Point(0, 0);
            this.panelOperations.Name = "panelOperations";
            this.panelOperations.Size = new System.Drawing.Size(184, 669);
            this.panelOperations.TabIndex = 35;
            // 
            // btnProduto
            // 
            this.btnProduto.BackColor = System.Drawing.Color.Transparent;
            this.btnProduto.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnProduto.FlatAppearance.BorderSize = 0;
            this.btnProduto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProduto.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProduto.ForeColor = System.Drawing.Color.White;
            this.btnProduto.Image = ((System.Drawing.Image)(resources.GetObject("btnProduto.Image")));
            this.btnProduto.Location = new System.Drawing.Point(0, 569);
            this.btnProduto.Name = "btnProduto";
            this.btnProduto.Size = new System.Drawing.Size(184, 50);
            this.btnProduto.TabIndex = 16;
            this.btnProduto.Text = "[F9] Produto";
            this.btnProduto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnProduto.UseVisualStyleBackColor = false;
            this.btnProduto.Click += new System.EventHandler(this.btnProduto_Click);
            // 
            // btnSair
            // 
            this.btnSair.BackColor = System.Drawing.Color.Transparent;
            this.btnSair.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnSair.FlatAppearance.BorderSize = 0;
            this.btnSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSair.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSair.ForeColor = System.Drawing.Color.White;
            this.btnSair.Image = ((System.Drawing.Image)(resources.GetObject("btnSair.Image")));
            this.btnSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSair.Location = new System.Drawing.Point(0, 619);
            this.btnSair.Name = "btnSair";
            this.btnSair.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.btnSair.Size = new System.Drawing.Size(184, 50);
            this.btnSair.TabIndex = 19;
            this.btnSair.Text = "[F12] SAIR";
            this.btnSair.UseVisualStyleBackColor = false;
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // btnEncerrarVenda
            // 
            this.btnEncerrarVenda.BackColor = System.Drawing.Color.Transparent;
            this.btnEncerrarVenda.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnEncerrarVenda.FlatAppearance.BorderSize = 0;
            this.btnEncerrarVenda.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEncerrarVenda.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEncerrarVenda.ForeColor = System.Drawing.Color.Transparent;
            this.btnEncerrarVenda.Image = ((System.Drawing.Image)(resources.GetObject("btnEncerrarVenda.Image")));
            this.btnEncerrarVenda.Location = new System.Drawing.Point(0, 50);
            this.btnEncerrarVenda.Margin = new System.Windows.Forms.Padding(0);
            this.btnEncerrarVenda.Name = "btnEncerrarVenda";
            this.btnEncerrarVenda.Size = new System.Drawing.Size(184, 50);
            this.btnEncerrarVenda.TabIndex = 18;
            this.btnEncerrarVenda.Text = "[F7]\r\nEncerrar Venda";
            this.btnEncerrarVenda.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEncerrarVenda.UseVisualStyleBackColor = false;
            this.btnEncerrarVenda.Click += new System.EventHandler(this.btnEncerrar_Click);
            // 
            // btnCancelarItem
            // 
            this.btnCancelarItem.BackColor = System.Drawing.Color.Transparent;
            this.btnCancelarItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCancelarItem.Enabled = false;
            this.btnCancelarItem.FlatAppearance.BorderSize = 0;
            this.btnCancelarItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelarItem.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelarItem.ForeColor = System.Drawing.Color.Transparent;
            this.btnCancelarItem.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelarItem.Image")));
            this.btnCancelarItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancelarItem.Location = new System.Drawing.Point(0, 0);
            this.btnCancelarItem.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancelarItem.Name = "btnCancelarItem";
            this.btnCancelarItem.Size = new System.Drawing.Size(184, 50);
            this.btnCancelarItem.TabIndex = 17;
            this.btnCancelarItem.Text = "[F3]\r\nCancelar Item";
            this.btnCancelarItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancelarItem.UseVisualStyleBackColor = false;
            this.btnCancelarItem.Click += new System.EventHandler(this.btnCancelarItem_Click);
            // 
            // panelFooter
            // 
            this.panelFooter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelFooter.Controls.Add(this.panel1);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(184, 590);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(824, 79);
            this.panelFooter.TabIndex = 36;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.RoyalBlue;
            this.panel1.Controls.Add(this.txtValorTotal);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(380, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(444, 79);
            this.panel1.TabIndex = 27;
            // 
            // txtValorTotal
            // 
            this.txtValorTotal.BackColor = System.Drawing.Color.RoyalBlue;
            this.txtValorTotal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtValorTotal.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtValorTotal.ForeColor = System.Drawing.Color.White;
            this.txtValorTotal.Location = new System.Drawing.Point(32, 14);
            this.txtValorTotal.Name = "txtValorTotal";
            this.txtValorTotal.Size = new System.Drawing.Size(380, 59);
            this.txtValorTotal.TabIndex = 27;
            this.txtValorTotal.Text = "R$ 0,00";
            this.txtValorTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // VendaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 669);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.dtgItensVenda);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.panelOperations);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "VendaForm";
            this.Text = "BranoRia - Venda";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.VendaForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VendaForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dtgItensVenda)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelOperations.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
