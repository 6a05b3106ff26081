/*
 * Builds the NFC-e XML for a two-item sale under each environment setting, then checks tpAmb and
 * the product descriptions written into it.
 */
using System;
using System.Xml;
using BranoRia.pdv.venda;
using BranoRia.Properties;
using Xunit;

namespace BranoRia.Tests
{
    public class NFCeTests : TestBase
    {
        private static XmlDocument Nota(bool homologacao)
        {
            Settings.Default.nfce_homolog = homologacao;
            var venda = new Venda { numero = 5, data = new DateTime(2026, 3, 4, 10, 20, 30) };
            venda.AddItem(NovoProduto("a1", "101", "", "PAO FRANCES", 2m), "1", 2m);
            venda.AddItem(NovoProduto("a2", "102", "", "LEITE & CAFE <1L>", 3m), "1", 3m);
            var xml = new XmlDocument();
            // gerarTagNFe is reached by reflection through Call. LoadXml parses the result and
            // yields "LEITE & CAFE <1L>" as text, which shows that the ampersand and the angle
            // brackets were escaped.
            xml.LoadXml((string)Call(new VendaNFCe310(venda), "gerarTagNFe"));
            return xml;
        }

        [Fact]
        public void TheEnvironmentSettingChoosesTpAmbAndTheFirstItemsDescription()
        {
            var producao = Nota(false);
            Assert.Equal("1", producao.GetElementsByTagName("tpAmb")[0].InnerText);
            Assert.Equal("LEITE & CAFE <1L>", producao.GetElementsByTagName("xProd")[0].InnerText);
            // The second-added item's description comes first, so index 1 holds the first item. In
            // homologation only that description is replaced by the homologation notice.
            Assert.Equal("PAO FRANCES", producao.GetElementsByTagName("xProd")[1].InnerText);

            var homologacao = Nota(true);
            Assert.Equal("2", homologacao.GetElementsByTagName("tpAmb")[0].InnerText);
            Assert.Equal("LEITE & CAFE <1L>", homologacao.GetElementsByTagName("xProd")[0].InnerText);
            Assert.StartsWith("NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO", homologacao.GetElementsByTagName("xProd")[1].InnerText);
        }
    }
}
