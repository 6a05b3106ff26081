/*
 * Downloads the product catalogue from the remote service and rebuilds the local product table
 * from it. getEntities sends a GET, filtered by domain_id when one is given, and parses the JSON
 * body. Inside one transaction it then deletes every local product and calls UpdateDbProdutos to
 * insert each received one before committing. The returned list is read back from the local
 * database, not taken from the response. UpdateDbProdutos uses the caller's context and
 * transaction, and a provider whose decimal separator is a period.
 */
using Microsoft.CSharp.RuntimeBinder;
using BranoRia.calrivio.common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using System.Linq;

namespace BranoRia.pdv.produto
{
    class ProdutoService : EntityService
    {
        public ProdutoService() : base("produto") { }

        public async Task<List<Produto>> getEntities(string domain_id)
        {
            List<Produto> lstEntities = new List<Produto>();
            try
            {
                // An empty or whitespace domain_id requests the whole catalogue with no query
                // string; otherwise "42" yields "?domain_id=42".
                string filters = String.IsNullOrWhiteSpace(domain_id) ? "" : "?domain_id=" + domain_id;
                using (HttpClient httpClient = new HttpClient())
                {
                    AddHeaders(httpClient);
                    httpClient.Timeout = TimeSpan.FromMinutes(10);
                    response = await httpClient.GetAsync(GetURL() + filters);
                    if (response.IsSuccessStatusCode)
                    {
                        string resTxt = await response.Content.ReadAsStringAsync();

                        // Raises the deserializer's size limit to 20 × 1024 × 1024 characters so
                        // that a large catalogue can be parsed.
                        serializer.MaxJsonLength = 20971520;
                        dynamic objResult = serializer.DeserializeObject(resTxt);

                        // Atualizando banco do PDV
                        using (var db = new BranoRiaDbContext())
                        using (var transacao = db.Database.BeginTransaction())
                        {
                            // Remover todos os registros da tabela local
                            db.Produtos.RemoveRange(db.Produtos.ToList());
                            db.SaveChanges();

                            // Atualizando banco com os novos dados do banco em nuvem
                            NumberFormatInfo provider = new NumberFormatInfo();
                            // With a period as separator, a string value such as "12.50" converts
                            // to 12.50 whatever the machine's culture.
                            provider.NumberDecimalSeparator = ".";
                            UpdateDbProdutos(objResult, db, provider);
                            // Only a catalogue read whole replaces the local one: an error before
                            // this commit undoes the deletion.
                            transacao.Commit();
                            // The list comes from the local table after commit, so it shows what
                            // was actually stored.
                            lstEntities = db.Produtos.ToList();
                        }
                    }
                }
            }
            catch (HttpRequestException hre)
            {
                Console.WriteLine(hre.Message);
            }
            catch (TaskCanceledException)
            {
                Console.WriteLine("Request canceled");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // Errors are only written to the console, so the caller receives a list in every case,
            // empty after an error.
            return lstEntities;
        }

        public void UpdateDbProdutos(dynamic obj, BranoRiaDbContext db,NumberFormatInfo provider)
        {
            // Each element under entitiesName becomes one Produto; a missing key or a value of the
            // wrong type throws, and getEntities catches it.
            foreach (var e in obj[entitiesName])
            {
                Produto pdto = new Produto()
                {
                    id = e["id"],
                    codigo = e["codigo"],
                    descricao = e["descricao"],
                    ncm = e["ncm"],
                    ean = e["ean"],
                    unidade = e["unidade"],
                    valor_unitario = Convert.ToDecimal(e["valor_unitario"], provider)
                };
                db.Produtos.Add(pdto);
                // Saving inside the loop writes each product separately, but every write still
                // falls within the caller's open transaction.
                db.SaveChanges();
            }
        }
    }
}
