/*
 * Integration tests that drive LoginForm and the cloud services against the shared Backend
 * fixture. They cover a failed and then a successful login through the dialog, a catalogue sync
 * that replaces the local products, a company lookup, and null answers when the token or the
 * service address is bad. Several tests write to Settings.Default, which LoginForm also reads.
 */
using System.Linq;
using System.Windows.Forms;
using BranoRia.branoria.domain_empresa;
using BranoRia.calrivio.login;
using BranoRia.calrivio.user;
using BranoRia.pdv.produto;
using BranoRia.Properties;
using Xunit;

namespace BranoRia.Tests
{
    /// <summary>
    /// IClassFixture makes xUnit build one Backend for all tests of this class and pass it in; the
    /// constructor takes the parameter only for that reason.
    /// </summary>
    public class CloudTests : TestBase, IClassFixture<Backend>
    {
        public CloudTests(Backend backend) { }

        [Fact]
        public void LoginWindowRefusesAWrongPasswordThenLogsInAndSyncsTheCatalogue()
        {
            // LoginForm's constructor copies these two settings into its boxes, so the test only
            // has to type the password.
            Settings.Default.username = "ana";
            Settings.Default.domain_name = "lojaa";
            bool mensagem = false, aindaAberta = false;
            DialogResult resultado = DialogResult.None;
            Ui(() =>
            {
                using (var login = new LoginForm())
                {
                    // The callbacks are set up before ShowDialog, which blocks until the dialog
                    // closes. The wrong password is tried first, the warning box is recorded and
                    // closed, and the right password is sent only once the login form is the sole
                    // open form.
                    WhenShown<LoginForm>(f =>
                    {
                        Get<TextBox>(f, "edtPassword").Text = "errada";
                        WhenShown(m => !(m is LoginForm), m =>
                        {
                            mensagem = true;
                            m.Close();
                            // Once the message is gone, the right password.
                            WhenShown(l => l == f && Application.OpenForms.Count == 1, l =>
                            {
                                // The failed attempt must leave the dialog visible, because
                                // btnOk_Click returns before it sets DialogResult.
                                aindaAberta = f.Visible;
                                Get<TextBox>(f, "edtPassword").Text = "senha-a";
                                Get<Button>(f, "btnOk").PerformClick();
                            });
                        });
                        Get<Button>(f, "btnOk").PerformClick();
                    });
                    resultado = login.ShowDialog();
                }
            });

            Assert.True(mensagem);
            Assert.True(aindaAberta);
            Assert.Equal(DialogResult.OK, resultado);
            Assert.Equal("10", Settings.Default.user_id);
            Assert.False(string.IsNullOrEmpty(Settings.Default.token));
            using (var db = new BranoRiaDbContext())
            {
                Assert.Equal(new[] { "a1", "a2", "a3" }, db.Produtos.Select(p => p.id).OrderBy(id => id).ToArray());
                Assert.Equal(12.50m, db.Produtos.Single(p => p.id == "a1").valor_unitario);
            }
        }

        [Fact]
        public void SyncReplacesTheLocalCatalogueWithTheDomainsProducts()
        {
            // x9 is not in the domain's catalogue, so finding only b1 and b2 afterwards proves the
            // sync replaced the local rows rather than merging with them.
            Catalogo(NovoProduto("a1", "101", "", "PAO", 1m), NovoProduto("x9", "999", "", "VELHO", 1m));
            var token = new LoginService().loginAsync(new Login { username = "bruno", password = "senha-b", domain_name = "lojab" }).Result;
            var user = new UserService().getUser(token.user_id).Result;

            var produtos = new ProdutoService().getEntities(user.domain_id).Result;
            Assert.Equal(new[] { "b1", "b2" }, produtos.Select(p => p.id).OrderBy(id => id).ToArray());

            // Domain 3's catalogue has a product without a price: it can't be read whole.
            Assert.Empty(new ProdutoService().getEntities("3").Result);

            using (var db = new BranoRiaDbContext())
            {
                // The empty read for domain 3 left the rows of the earlier sync in place.
                Assert.Equal(new[] { "b1", "b2" }, db.Produtos.Select(p => p.id).OrderBy(id => id).ToArray());
            }
        }

        [Fact]
        public void CompanyLookupReturnsTheRecordOrNull()
        {
            new LoginService().loginAsync(new Login { username = "ana", password = "senha-a", domain_name = "lojaa" }).Wait();
            var servico = new DomainEmpresaService();

            Assert.NotNull(servico.getDomainEmpresa("1").Result);
            Assert.Null(servico.getDomainEmpresa("404").Result);
            // The generic lookup asks for the record of that id, with the token.
            Assert.NotNull(servico.getEntity("1").Result);
        }

        [Fact]
        public void ServicesAnswerNullWithoutAValidTokenOrService()
        {
            Settings.Default.token = "invalido";
            Assert.Null(new UserService().getUser("10").Result);

            string url = Settings.Default.backend_url;
            // Nothing normally listens on loopback port 9, so the login fails to connect; the
            // finally block restores the address for the tests that follow.
            Settings.Default["backend_url"] = "http://127.0.0.1:9/";
            try
            {
                Assert.Null(new LoginService().loginAsync(new Login { username = "ana", password = "senha-a", domain_name = "lojaa" }).Result);
            }
            finally
            {
                Settings.Default["backend_url"] = url;
            }
        }
    }
}
