/*
 * Drives the sale form on the shared UI thread as a cashier would, by typing codes and pressing
 * function keys through its handlers. It then checks the sale in memory, in the database and in
 * the files the NFC-e path writes. Each test starts with three catalogue products and with earlier
 * output files removed.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.EntityFrameworkCore;
using BranoRia.branoria.venda;
using BranoRia.pdv.produto;
using BranoRia.pdv.venda;
using BranoRia.Properties;
using Xunit;

namespace BranoRia.Tests
{
    public class VendaTests : TestBase
    {
        /// <summary>
        /// The signed and unsigned XML and the response are read from here. The receipt file is
        /// read from the working directory instead.
        /// </summary>
        private static readonly string Saida = AppDomain.CurrentDomain.BaseDirectory;

        public VendaTests()
        {
            Catalogo(NovoProduto("a1", "101", "7891000100103", "PAO FRANCES", 12.50m),
                     NovoProduto("a2", "102", "7891000053508", "LEITE INTEGRAL", 5.49m),
                     NovoProduto("a3", "103", "", "CAFE TORRADO", 18.90m));
            // Both locations are cleared so that existence checks see only this test's output.
            // File.Delete ignores missing files.
            foreach (var f in new[] { "nfce.xml", "nfce_ass.xml", "retEnviNFe.xml", "Termica.prn" })
            {
                File.Delete(Saida + f);
                File.Delete(f);
            }
        }

        /// <summary>Opens a sale, as the main window does, and runs the steps on it.</summary>
        private static Venda NaVenda(Action<VendaForm> passos)
        {
            Venda venda = null;
            Ui(() =>
            {
                using (var form = new VendaForm())
                {
                    form.Show();
                    // Taken before the steps run, so the sale can still be inspected after the
                    // form is closed and disposed.
                    venda = Get<Venda>(form, "venda");
                    passos(form);
                }
            });
            return venda;
        }

        private static void Codigo(VendaForm form, string codigo, string quantidade = "1")
        {
            Get<TextBox>(form, "edtQtd").Text = quantidade;
            Get<TextBox>(form, "edtCodigo").Text = codigo;
            // Calls the handler directly with a null sender, as when focus leaves the code box.
            // The quantity is set first so the handler sees it.
            Call(form, "edtCodigo_Leave", null, EventArgs.Empty);
        }

        private static void Tecla(VendaForm form, Keys tecla)
        {
            Call(form, "VendaForm_KeyDown", null, new KeyEventArgs(tecla));
        }

        private static Item[] ItensGravados(Venda venda)
        {
            using (var db = new BranoRiaDbContext())
            {
                // A new context reads back what was saved rather than the in-memory sale. Items
                // come ordered by their number.
                return db.Vendas.Include(v => v.itens).Single(v => v.id == venda.id).itens.OrderBy(i => i.numero).ToArray();
            }
        }

        [Fact]
        public void CodeOrEanAddsTheProductTimesTheQuantity_UnknownClears_EmptyDoesNothing()
        {
            string produtoDepoisDoDesconhecido = null;
            var venda = NaVenda(form =>
            {
                // Trace: 2 × 12.50 = 25.00, the EAN of a2 adds 5.49, and a repeated 101 adds a
                // separate 12.50 item, 42.99 in all. Quantity "x", an empty code and the unknown
                // 999 add nothing.
                Codigo(form, "101", "2");
                Codigo(form, "7891000053508");
                Codigo(form, "101");
                Codigo(form, "102", "x");
                Codigo(form, "");
                Codigo(form, "999");
                produtoDepoisDoDesconhecido = Get<TextBox>(form, "edtProduto").Text;
            });

            Assert.Equal("", produtoDepoisDoDesconhecido);
            var itens = ItensGravados(venda);
            Assert.Equal(new[] { "a1", "a2", "a1" }, itens.Select(i => i.produto_id));
            Assert.Equal(new[] { 1, 2, 3 }, itens.Select(i => i.numero));
            Assert.Equal(2m, itens[0].quantidade);
            Assert.Equal(42.99m, venda.valorTotal());
        }

        [Fact]
        public void F9AddsTheProductPickedByPartOfItsDescription()
        {
            bool cancelado = false;
            var venda = NaVenda(form =>
            {
                // Registered before F9 because the key opens the picker and doesn't return until
                // it closes. The lowercase filter "leite" picks LEITE INTEGRAL.
                WhenShown<ProdutoForm>(f =>
                {
                    Get<TextBox>(f, "edtFiltro").Text = "leite";
                    Get<Button>(f, "btnOk").PerformClick();
                });
                Tecla(form, Keys.F9);
                // This registration comes after the first picker has closed, so it answers only
                // the second one.
                WhenShown<ProdutoForm>(f => { cancelado = true; Get<Button>(f, "btnCancel").PerformClick(); });
                Tecla(form, Keys.F9);
            });

            Assert.True(cancelado);
            Assert.Equal(new[] { "a2" }, ItensGravados(venda).Select(i => i.produto_id));
        }

        [Fact]
        public void F3RemovesTheItemOfTheGivenNumberAndRenumbersTheRest()
        {
            string confirmacao = null;
            var venda = NaVenda(form =>
            {
                Codigo(form, "101");
                Codigo(form, "102");
                Codigo(form, "103");
                WhenShown<VendaItemCancelForm>(f =>
                {
                    Get<NumericUpDown>(f, "edtNumero").Value = 1;
                    Get<Button>(f, "btnOk").PerformClick();
                    // The confirmation box appears only after OK, so its handler is registered
                    // inside this one. Setting DialogResult on a modal form closes it.
                    WhenShown(m => m.GetType().Name == "MessageBoxForm", m =>
                    {
                        confirmacao = Get<string>(m, "msgbox_text");
                        m.DialogResult = DialogResult.Yes;
                    });
                });
                Tecla(form, Keys.F3);
            });

            Assert.Contains("PAO FRANCES", confirmacao);
            Assert.Equal(new[] { "a2", "a3" }, venda.itens.OrderBy(i => i.numero).Select(i => i.produto.id));
            // In memory the items are listed newest first. After item 1 is removed, CAFE is 2 and
            // LEITE is 1, and 5.49 + 18.90 = 24.39.
            Assert.Equal(new[] { 2, 1 }, venda.itens.Select(i => i.numero));
            Assert.Equal(24.39m, venda.valorTotal());
            var gravados = ItensGravados(venda);
            Assert.Equal(new[] { "a2", "a3" }, gravados.Select(i => i.produto_id));
            Assert.Equal(new[] { 1, 2 }, gravados.Select(i => i.numero));
        }

        [Fact]
        public void F12LeavesTheSale()
        {
            bool fechada = false;
            NaVenda(form =>
            {
                Tecla(form, Keys.F12);
                // Checked inside Ui, before the using block disposes the form itself.
                fechada = form.IsDisposed || !form.Visible;
            });
            Assert.True(fechada);
        }

        /// <summary>
        /// Mod-11 check digit of the access key: weights 2 to 9 repeat from the rightmost digit,
        /// and remainders 0 and 1 give 0. For "12": 2×2 + 1×3 = 7, so the digit is 11 − 7 = 4.
        /// </summary>
        private static int DigitoVerificador(string chave43)
        {
            int soma = 0, peso = 2;
            for (int i = chave43.Length - 1; i >= 0; i--)
            {
                soma += (chave43[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            return soma % 11 < 2 ? 0 : 11 - soma % 11;
        }

        [Fact]
        public void F7IssuesSignsAuthorisesStoresAndPrintsTheNFCe()
        {
            Settings.Default.nfce_serie = "7";
            // With 41 as the last number, this NFC-e must get number 42 and series 7.
            Settings.Default.nfce_ultimo_numero = "41";
            var venda = NaVenda(form =>
            {
                Codigo(form, "101");
                Codigo(form, "102", "2");
                Tecla(form, Keys.F7);
            });

            Assert.Equal("42", Settings.Default.nfce_ultimo_numero);
            using (var db = new BranoRiaDbContext())
            {
                var gravada = db.Vendas.Single(v => v.id == venda.id);
                Assert.Equal(42m, gravada.numero);
                Assert.Equal(DateTime.Today, gravada.data.Date);
            }

            // Whitespace is kept because reformatting would change the digest. CheckSignature then
            // verifies with the key embedded in the signature.
            var assinada = new XmlDocument { PreserveWhitespace = true };
            assinada.Load(Saida + "nfce_ass.xml");
            var assinatura = new SignedXml(assinada);
            assinatura.LoadXml((XmlElement)assinada.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            Assert.True(assinatura.CheckSignature());
            Assert.True(File.Exists(Saida + "nfce.xml"));

            // Id is "NFe" plus the 44-digit key. The series sits at 22, padded to three digits,
            // and the number at 25, padded to nine; the check digit comes last.
            string chave = ((XmlElement)assinada.GetElementsByTagName("infNFe")[0]).GetAttribute("Id").Substring(3);
            Assert.Equal(44, chave.Length);
            Assert.Equal("007", chave.Substring(22, 3));
            Assert.Equal("000000042", chave.Substring(25, 9));
            Assert.Equal(DigitoVerificador(chave.Substring(0, 43)), chave[43] - '0');
            Assert.Equal("7", assinada.GetElementsByTagName("serie")[0].InnerText);

            var ret = new XmlDocument();
            ret.Load(Saida + "retEnviNFe.xml");
            string nProt = ret.GetElementsByTagName("nProt")[0].InnerText;
            Assert.Equal("100", ret.GetElementsByTagName("cStat")[1].InnerText);

            // Read as ISO-8859-1 so each byte maps to one char and the accented labels compare
            // correctly.
            string impresso = File.ReadAllText("Termica.prn", Encoding.GetEncoding("ISO-8859-1"));
            // These pieces must appear in this order. The key prints in 11 groups of four digits
            // and the 15-digit protocol as 4-4-4-3. LEITE INTEGRAL, added last, prints before PAO
            // FRANCES.
            string[] ordem =
            {
                "\u001b@", "LOJA EXEMPLO", "LEITE INTEGRAL", "PAO FRANCES", "VALOR TOTAL R$",
                string.Join(" ", Enumerable.Range(0, 11).Select(i => chave.Substring(i * 4, 4))),
                "Protocolo de Autorização: " + nProt.Substring(0, 4) + " " + nProt.Substring(4, 4) + " " + nProt.Substring(8, 4) + " " + nProt.Substring(12, 3),
                "Data da Autorização", "\u001d(k", "chNFe=" + chave, "\u001dVA\u0001"
            };
            int posicao = 0;
            foreach (string trecho in ordem)
            {
                // Each search starts after the previous match, so a missing or out-of-order piece
                // fails.
                int achado = impresso.IndexOf(trecho, posicao, StringComparison.Ordinal);
                Assert.True(achado >= 0, "missing or out of order: " + trecho);
                posicao = achado + trecho.Length;
            }
        }

        [Fact]
        public void F7WithZeroTotalOrWithoutCertificateUsesNoNumberAndPrintsNothing()
        {
            // An empty sale has a zero total, so F7 writes no XML.
            NaVenda(form => Tecla(form, Keys.F7));
            Assert.False(File.Exists(Saida + "nfce.xml"));

            // The message must name this subject. The number stays at the base's "0", and neither
            // the signed XML nor the receipt is written.
            Settings.Default.certificate_subject = "CN=NINGUEM";
            string mensagem = null;
            NaVenda(form =>
            {
                Codigo(form, "101");
                WhenShown(m => m.GetType().Name == "MessageBoxForm", m =>
                {
                    mensagem = Get<string>(m, "msgbox_text");
                    m.DialogResult = DialogResult.OK;
                });
                Tecla(form, Keys.F7);
            });
            Assert.Contains("CN=NINGUEM", mensagem);
            Assert.Equal("0", Settings.Default.nfce_ultimo_numero);
            Assert.False(File.Exists(Saida + "nfce_ass.xml"));
            Assert.False(File.Exists("Termica.prn"));
        }
    }
}
