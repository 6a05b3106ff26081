/*
 * Checks two things: the database the base class creates has every migration applied and the four
 * sale tables, and the main window's two buttons open the sale form and the configuration form.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using BranoRia.branoria;
using BranoRia.branoria.config;
using BranoRia.pdv.venda;
using Xunit;

namespace BranoRia.Tests
{
    public class StartTests : TestBase
    {
        [Fact]
        public void MigrationCreatesTheSnapshotTables()
        {
            using (var db = new BranoRiaDbContext())
            {
                Assert.Empty(db.Database.GetPendingMigrations());
                var conexao = db.Database.GetDbConnection();
                conexao.Open();
                var comando = conexao.CreateCommand();
                // Reads the table names straight from SQLite's catalogue. Subset passes when the
                // four names are among them, so extra tables such as EF Core's migration history
                // don't fail it.
                comando.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name";
                var tabelas = new System.Collections.Generic.List<string>();
                using (var leitor = comando.ExecuteReader())
                {
                    while (leitor.Read()) tabelas.Add(leitor.GetString(0));
                }
                Assert.Subset(new System.Collections.Generic.HashSet<string>(tabelas),
                              new System.Collections.Generic.HashSet<string> { "Caixas", "Itens", "Produtos", "Vendas" });
            }
        }

        [Fact]
        public void MainWindowOpensTheSaleAndTheConfigScreen()
        {
            bool venda = false, config = false;
            Ui(() =>
            {
                using (var main = new MainForm())
                {
                    main.Show();
                    // Each handler is registered before its click, because the click may not
                    // return until the opened form closes. The polling timer ticks only while a
                    // message loop runs, as the shared UI thread runs none of its own.
                    WhenShown<VendaForm>(f => { venda = true; f.Close(); });
                    Get<Button>(main, "btnVenda").PerformClick();
                    WhenShown<ConfigForm>(f => { config = true; f.Close(); });
                    Get<Button>(main, "btnConfig").PerformClick();
                }
            });
            Assert.True(venda);
            Assert.True(config);
        }
    }
}
