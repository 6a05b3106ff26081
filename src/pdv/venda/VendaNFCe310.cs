/*
 * Builds the NFC-e 3.10 XML for one sale, signs it and sends it through the NFCeX component, then
 * answers queries about the result. gerarNFCe drives the flow: it computes the access key and
 * check digit, has gerarTagNFe join the tag builders into one string, writes that to disk,
 * configures the component, signs and sends synchronously. The signed XML is kept in nfce_ass and
 * parsed into xNFe, and the reply goes into xRetEnviNFe. The getters read those documents back, so
 * they work only after gerarNFCe has run, and the protocol getters also need the send to have
 * returned.
 */
using System;
using System.Linq;
using System.Xml;
using BranoRia.Properties;
using System.IO;
using System.Windows.Forms;

namespace BranoRia.pdv.venda
{
    class VendaNFCe310
    {
        // Define a versão da aplicação XML NFC-e
        private const string cVERSAO310 = "3.10";

        // URL de consulta para o documento fiscal eletrônico
        private const string cURL_CONSULTA_RN = "http://nfce.set.rn.gov.br/portalIDFE/NFCe/ConsultaNFCe.aspx";

        // Constantes para geração da chave de acesso
        private const string cDESCRICAO_HOMLOG = "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
        /// <summary>
        /// Opens the access key and fills &lt;cUF&gt;.
        /// </summary>
        private const string cUF_RN = "24";
        private const string cNATOP_VENDA = "VENDA AO CONSUMIDOR";
        private const string cINDPAG_AVISTA = "0";
        private const string cINDPAG_APRAZO = "1";
        private const string cINDPAG_OUTROS = "2";
        private const string cMOD_NFCE = "65";
        private const string cSERIE = "1";
        private const string cTPNF_SAIDA = "1";
        private const string cIDDEST_OPINT = "1";
        private const string cTPIMP_NFCE = "4";
        private const string cTPEMIS_NORMAL = "1";
        private const string cTPAMB_PRODUCAO = "1";
        private const string cTPAMB_HOMOLOG = "2";
        private const string cFINNFE_NORMAL = "1";
        private const string cFINNFE_COMPLEM = "2";
        private const string cFINNFE_AJUSTE = "3";
        private const string cFINNFE_DEVOLUCAO = "4";
        private const string cINDFINAL_NORMAL = "0";
        private const string cINDFINAL_CONS_FINAL = "1";
        private const string cINDPRES_NAO_SE_APLICA = "0";
        private const string cINDPRES_OP_PRESENCIAL = "1";
        private const string cINDPRES_OP_NAO_PRES_INTERNET = "2";
        private const string cINDPRES_OP_NAO_PRES_TELEATEN = "3";
        private const string cINDPRES_NFCE_OP_ENTREGA_DOMI = "4";
        private const string cINDPRES_OP_NAO_PRES_OUTROS = "9";
        private const string cPROCEMI_APP_CONTRIB = "0";
        private const string cPROCEMI_AVULSA_FISCO = "1";
        private const string cPROCEMI_AVULSA_CONTRIB = "2";
        private const string cPROCEMI_APP_FISCO = "3";
        private const string cVERPROC_APP_EMISSOR = "1.00";
        
        // Constantes para a geração do xML da TAG <emit>
        private const string cEMPRESA_CNPJ = "11222333000181";
        /// <summary>
        /// These issuer values go into &lt;emit&gt; without escaping, so they must stay free of XML
        /// special characters.
        /// </summary>
        private const string cEMPRESA_NOME_FANTASIA = "LOJA EXEMPLO";
        private const string cEMPRESA_RAZAO_SOCIAL = "LOJA EXEMPLO - ME";
        private const string cEMPRESA_INSC_EST = "123456789";
        private const string cEMPRESA_END_LOGRADOURO = "Rua Exemplo";
        private const string cEMPRESA_END_NUMERO = "100";
        /// <summary>
        /// Left empty, so tagEmit leaves &lt;xCpl&gt; out entirely.
        /// </summary>
        private const string cEMPRESA_END_COMPLEMENTO = "";
        private const string cEMPRESA_END_BAIRRO = "CENTRO";
        private const string cEMPRESA_COD_MUN_IBGE = "2406106";
        private const string cEMPRESA_MUNICIPIO = "JUCURUTU";
        private const string cEMPRESA_UF = "RN";
        private const string cEMPRESA_CEP = "59330000";
        private const string cEMPRESA_COD_PAIS = "1058";
        private const string cEMPRESA_PAIS = "BRASIL";
        private const string cEMPRESA_FONE = "84900000000";
        private const string cCRT_SIMPLES_NACIONAL = "1";
        private const string cCRT_SIMPLES_EXCESSO = "2";
        private const string cCRT_REGIME_NORMAL = "3";

        // Constantes para a geração do xml da TAG <total> e seu filho <ICMSTot>
        private const string cINDTOT_NAO_COMPOE = "0";
        private const string cINDTOT_COMPOE = "1";

        // Constantes para a geração do xml da TAG <pag> e seu filho <detPag>
        private const string cTPAG_DINHEIRO = "01";
        private const string cTPAG_CHEQUE = "02";
        private const string cTPAG_CARTAO_CREDITO = "03";
        private const string cTPAG_CARTAO_DEBITO = "04";
        private const string cTPAG_CREDITO_LOJA = "05";
        private const string cTPAG_VALE_ALIMENTACAO = "10";
        private const string cTPAG_VALE_REFEICAO = "11";
        private const string cTPAG_VALE_PRESENTE = "12";
        private const string cTPAG_VALE_COMBUSTIVEL = "13";
        private const string cTPAG_OUTROS = "99";

        // Constantes para a geração da tag <det>
        private const string cCFOP = "5102";
        private const string cORIG = "0";
        private const string cCSOSN = "102";
        private const string cPISNT_CST_07 = "07";
        private const string cCOFINSNT_CST_07 = "07";
        /// <summary>
        /// Sale whose number, date, items and total feed every tag builder.
        /// </summary>
        private Venda venda;
        /// <summary>
        /// Signed XML returned by the component; the QR-code link is computed from it.
        /// </summary>
        private string nfce_ass;
        /// <summary>
        /// The 43-digit key without its check digit: 2 (state) + 2 (year) + 2 (month) + 14 (CNPJ) +
        /// 2 (model) + 3 (series) + 9 (number) + 1 (emission type) + 8 (code).
        /// </summary>
        private string chaveAcesso;
        /// <summary>
        /// Single digit from dvCalcular, appended to chaveAcesso in the Id attribute and written
        /// alone into &lt;cDV&gt;.
        /// </summary>
        private string chaveAcessoDV;
        private NFCeX.spdNFCeX spdNFCe = null;
        /// <summary>
        /// Signed NFC-e parsed by gerarNFCe; the key, series, number and emission-date getters read
        /// it.
        /// </summary>
        private XmlDocument xNFe;
        /// <summary>
        /// Reply to the synchronous send; it stays empty if the send throws, and the protocol and
        /// authorization-date getters then find no element.
        /// </summary>
        private XmlDocument xRetEnviNFe;

        /// <summary>
        /// Only stores the sale and creates the component and two empty documents; nothing is
        /// generated until gerarNFCe runs.
        /// </summary>
        public VendaNFCe310(Venda venda)
        {
            this.venda = venda;

            spdNFCe = new NFCeX.spdNFCeX();
            xNFe = new XmlDocument();
            xRetEnviNFe = new XmlDocument();
        }

        /// <summary>
        /// Turns yyyy-MM-ddTHH:mm:ss... into dd/MM/yyyy HH:mm:ss by fixed positions: day at 8,
        /// month at 5, year at 0, time at 11 for 8 characters. Any offset suffix is dropped, and
        /// input shorter than 19 characters makes Substring throw.
        /// </summary>
        private string formatarData(string dataXML)
        {
            string dataFormatada = "";

            // yyyy-MM-ddTHH:mm:ss-03:00
            dataFormatada += dataXML.Substring(8, 2); // dia
            dataFormatada += "/";
            dataFormatada += dataXML.Substring(5, 2); // mes
            dataFormatada += "/";
            dataFormatada += dataXML.Substring(0, 4); // ano
            dataFormatada += " ";
            dataFormatada += dataXML.Substring(11, 8); // hora

            return dataFormatada;
        }

        /// <summary>
        /// Reverses the characters so dvCalcular can weight digits starting from the rightmost one.
        /// </summary>
        private string ReverseString(string prStringEntrada)
        {
            char[] XChar = prStringEntrada.ToCharArray();
            Array.Reverse(XChar);
            return new string(XChar);
        }

        // m= 2 3 4 5 6 7 8 9 2 3 4 5 6 7 8 9 2 3 4 5 6 7 8 9 2 3 4 5 6 7 8 9 2 3 4 5 6 7
        public string dvCalcular(string chave)
        {
            // Modulo-11 digit with weights 2 to 9 from the right. Example "123": reversed "321"
            // gives 3*2 + 2*3 + 1*4 = 16, 16 % 11 = 5, digit 11 - 5 = 6. Any non-digit character
            // makes Int32.Parse throw.
            string chaveRevert = ReverseString(chave);
            int[] m = new int[] { 2, 3, 4, 5, 6, 7, 8, 9 };
            int i = 0;
            int j = 0; // controla o dígito de m[]
            foreach (char n in chaveRevert)
            {
                i = i + (Int32.Parse(n.ToString()) * m[j]);
                // j cycles 0..7, so the ninth digit from the right gets weight 2 again.
                if (j == 7)
                {
                    j = 0;
                }
                else
                {
                    j++;
                }
            }

            int r = i % 11;
            int d = 0;

            // 11 - 0 and 11 - 1 would give 11 and 10, which are not single digits, so both become
            // 0.
            if (r == 0 || r == 1)
            {
                d = 0;
            }
            else
            {
                d = 11 - r;
            }

            return d.ToString();
        }

        /// <summary>
        /// Joins the fixed-width key parts and stores the key and its check digit in fields that
        /// tagIde and tagInfNFe read, so it must run before them.
        /// </summary>
        private void gerarChaveAcesso()
        {
            // cUF,AAMM,CNPJ,mod,serie,numero,forma_emissao,codigo

            // cUF
            // AA
            string AA = this.venda.data.Year.ToString().Substring(2, 2);
            // MM
            string MM = this.venda.data.Month.ToString().PadLeft(2, '0');
            //CNPJ
            string CNPJ = cEMPRESA_CNPJ;
            // mod
            string mod = cMOD_NFCE;
            // serie
            string serie = Settings.Default.nfce_serie.PadLeft(3, '0');
            // numero
            string numeroNFCe = this.numeroDocFiscal().PadLeft(9, '0');
            // forma_emissao
            string formaEmissao = cTPEMIS_NORMAL;
            //codigo
            string codigo = this.codigoSeguranca();

            // Widths: the last two digits of a four-digit year, month padded to 2, series padded
            // to 3, number padded to 9, code padded to 8. PadLeft never truncates, so a sale
            // number longer than 8 digits lengthens the key past 43 digits.
            string chave = cUF_RN + AA + MM + CNPJ + mod + serie + numeroNFCe + formaEmissao + codigo;
            string chaveDV = this.dvCalcular(chave);

            // atributos
            this.chaveAcesso = chave;
            this.chaveAcessoDV = chaveDV;

        }

        /// <summary>
        /// Sale number as plain text, unpadded; used for &lt;nNF&gt; and, padded to 9, in the key.
        /// </summary>
        private string numeroDocFiscal()
        {
            return this.venda.numero.ToString();
        }

        /// <summary>
        /// The code in the key and in &lt;cNF&gt; is the sale number left-padded with zeros to 8
        /// digits, e.g. sale 42 gives 00000042.
        /// </summary>
        private string codigoSeguranca()
        {
            return this.venda.numero.ToString().PadLeft(8, '0');
        }

        /// <summary>
        /// The -03:00 suffix is a quoted literal rather than the machine's offset; formatarData
        /// later reads this text back by position.
        /// </summary>
        private string dataHoraEmissaoFormatada()
        {
            // Formatar a data e hora da nota para inserir na <chNFe> yyyy-MM-ddTHH:mm:ss-03:00
            return this.venda.data.ToString("yyyy-MM-dd'T'HH:mm:ss'-03:00'");
        }

        /// <summary>
        /// Fixed additional-information block with a constant tax-estimate text, not computed from
        /// the items.
        /// </summary>
        private string tagInfAdic()
        {
            string t_Inf_Adic = "<infAdic>";
            t_Inf_Adic = t_Inf_Adic + "<infCpl>Val.Aprox. Tributos R$ 0,00 Fonte: IBPT</infCpl>";
            t_Inf_Adic = t_Inf_Adic + "</infAdic>";

            return t_Inf_Adic;
        }

        /// <summary>
        /// Declares one payment of the whole sale total with the cash type code. F2 follows the
        /// current culture, so a comma separator is swapped for the dot the XML uses, e.g. "12,50"
        /// becomes "12.50".
        /// </summary>
        private string tagPag()
        {
            string valor = String.Format("{0:F2}", this.venda.valorTotal()).Replace(',', '.');

            string header = "<pag>";
            string total = "<tPag>" + cTPAG_DINHEIRO + "</tPag>";
            string valorPago = "<vPag>" + valor + "</vPag>";
            string footer = "</pag>";

            string t_Pag = header + total + valorPago + footer;

            return t_Pag;
        }

        /// <summary>
        /// Constant transport group, the same modFrete value for every sale.
        /// </summary>
        private string tagTransp()
        {
            string t_Transp = "<transp>";
            t_Transp = t_Transp + "<modFrete>9</modFrete>";
            t_Transp = t_Transp + "</transp>";

            return t_Transp;
        }

        /// <summary>
        /// Writes the sale total into both &lt;vProd&gt; and &lt;vNF&gt; and zero for every tax,
        /// freight, insurance, discount and other amount, in a fixed element order.
        /// </summary>
        private string tagTotal()
        {
            string valorTotal = String.Format("{0:F2}", this.venda.valorTotal()).Replace(',', '.');
            string t_Total = "<total>";
            t_Total = t_Total + "<ICMSTot>";
            t_Total = t_Total + "<vBC>0</vBC>";
            t_Total = t_Total + "<vICMS>0.00</vICMS>";
            t_Total = t_Total + "<vICMSDeson>0.00</vICMSDeson>";
            t_Total = t_Total + "<vBCST>0.00</vBCST>";
            t_Total = t_Total + "<vST>0.00</vST>";
            t_Total = t_Total + "<vProd>" + valorTotal + "</vProd>";
            t_Total = t_Total + "<vFrete>0.00</vFrete>";
            t_Total = t_Total + "<vSeg>0.00</vSeg>";
            t_Total = t_Total + "<vDesc>0.00</vDesc>";
            t_Total = t_Total + "<vII>0.00</vII>";
            t_Total = t_Total + "<vIPI>0.00</vIPI>";
            t_Total = t_Total + "<vPIS>0.00</vPIS>";
            t_Total = t_Total + "<vCOFINS>0.00</vCOFINS>";
            t_Total = t_Total + "<vOutro>0.00</vOutro>";
            t_Total = t_Total + "<vNF>" + valorTotal + "</vNF>";
            t_Total = t_Total + "</ICMSTot>";
            t_Total = t_Total + "</total>";

            return t_Total;
        }

        /// <summary>
        /// Builds one &lt;det&gt; for an item: product data, then a tax block with a fixed
        /// simplified-regime ICMS group and non-taxed PIS and COFINS groups.
        /// </summary>
        private string tagDet(Item item)
        {
            // Se for homologação e o numero do item for 1, somente a descrição do primeiro item recebe o texto "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL"
            string ambiente = Settings.Default.nfce_homolog ? "homolog" : "producao";

            // Quantity with 4 decimals, unit price with 10 and line total with 2, each with a dot
            // separator; e.g. quantity 2 and price 1,5 give "2.0000", "1.5000000000" and "3.00".
            string quantidade = String.Format("{0:F4}", item.quantidade).Replace(',', '.');
            string valorUnitario = String.Format("{0:F10}", item.valor_unitario).Replace(',', '.');
            string valorTotalItem = String.Format("{0:F2}", (item.quantidade * item.valor_unitario)).Replace(',', '.');

            // item.numero becomes the nItem attribute and also decides which item gets the test
            // description.
            string det = "<det nItem=\"" + item.numero + "\">";

            det = det + "<prod>";
            det = det + "<cProd>" + item.produto.codigo + "</cProd>";
            det = det + "<cEAN>" + item.produto.ean + "</cEAN>";
            if (ambiente == "homolog" && item.numero == 1)
            {
                det = det + "<xProd>" + cDESCRICAO_HOMLOG + "</xProd>";
            }
            else
            {
                // Description and unit pass through SecurityElement.Escape so characters such as &
                // and < do not break the XML; codigo, ean and ncm are inserted as they are.
                det = det + "<xProd>" + System.Security.SecurityElement.Escape(item.produto.descricao) + "</xProd>";
            }
            det = det + "<NCM>" + item.produto.ncm + "</NCM>";
            det = det + "<CFOP>" + cCFOP + "</CFOP>";
            det = det + "<uCom>" + System.Security.SecurityElement.Escape(item.produto.unidade) + "</uCom>";
            det = det + "<qCom>" + quantidade + "</qCom>";
            det = det + "<vUnCom>" + valorUnitario + "</vUnCom>";
            det = det + "<vProd>" + valorTotalItem + "</vProd>";
            det = det + "<cEANTrib/>";
            det = det + "<uTrib>" + System.Security.SecurityElement.Escape(item.produto.unidade) + "</uTrib>";
            det = det + "<qTrib>" + quantidade + "</qTrib>";
            det = det + "<vUnTrib>" + valorUnitario + "</vUnTrib>";
            det = det + "<indTot>" + cINDTOT_COMPOE + "</indTot>";
            det = det + "</prod>";
            det = det + "<imposto>";

            /////////////////////////////////////
            // TAG ICMS
            /////////////////////////////////////
            det = det + "<ICMS>";

            // Every item gets the same ICMSSN102 group with cORIG and cCSOSN, matching the
            // simplified regime written in <emit>.
            det = det + "<ICMSSN102>";
            det = det + "<orig>" + cORIG + "</orig>";
            det = det + "<CSOSN>" + cCSOSN + "</CSOSN>";
            det = det + "</ICMSSN102>";

            det = det + "</ICMS>";

            //Insere tag <PIS>
            det = det + "<PIS>";
            det = det + "<PISNT><CST>" + cPISNT_CST_07 + "</CST></PISNT>";
            det = det + "</PIS>";

            //Insere tag <COFINS>
            det = det + "<COFINS>";
            det = det + "<COFINSNT><CST>" + cCOFINSNT_CST_07 + "</CST></COFINSNT>";
            det = det + "</COFINS>";

            det = det + "</imposto>";
            det = det + "</det>";

            return det;
        }

        /// <summary>
        /// Issuer block built only from the constants above.
        /// </summary>
        private string tagEmit()
        {
            string emit = "<emit>";
            emit = emit + "<CNPJ>" + cEMPRESA_CNPJ + "</CNPJ>";
            emit = emit + "<xNome>" + cEMPRESA_RAZAO_SOCIAL + "</xNome>";
            emit = emit + "<xFant>" + cEMPRESA_NOME_FANTASIA + "</xFant>";
            emit = emit + "<enderEmit>";
            emit = emit + "<xLgr>" + cEMPRESA_END_LOGRADOURO + "</xLgr>";
            emit = emit + "<nro>" + cEMPRESA_END_NUMERO + "</nro>";

            // The complement is optional, so <xCpl> is written only when the constant has text.
            if (!string.IsNullOrWhiteSpace(cEMPRESA_END_COMPLEMENTO))
            {
                emit = emit + "<xCpl>" + cEMPRESA_END_COMPLEMENTO + "</xCpl>";
            }
            emit = emit + "<xBairro>" + cEMPRESA_END_BAIRRO + "</xBairro>";
            emit = emit + "<cMun>" + cEMPRESA_COD_MUN_IBGE + "</cMun>";
            emit = emit + "<xMun>" + cEMPRESA_MUNICIPIO + "</xMun>";
            emit = emit + "<UF>" + cEMPRESA_UF + "</UF>";
            emit = emit + "<CEP>" + cEMPRESA_CEP + "</CEP>";
            emit = emit + "<cPais>" + cEMPRESA_COD_PAIS + "</cPais>";
            emit = emit + "<xPais>" + cEMPRESA_PAIS + "</xPais>";
            emit = emit + "<fone>" + cEMPRESA_FONE + "</fone>";
            emit = emit + "</enderEmit>";
            emit = emit + "<IE>" + cEMPRESA_INSC_EST + "</IE>";
            emit = emit + "<CRT>" + cCRT_SIMPLES_NACIONAL + "</CRT>";
            emit = emit + "</emit>";

            return emit;
        }

        /// <summary>
        /// Reads the check-digit field, so gerarChaveAcesso must have run; &lt;cNF&gt; and
        /// &lt;nNF&gt; come from the same sale number as the key, so the three agree.
        /// </summary>
        private string tagIde()
        {
            bool ambiente = Settings.Default.nfce_homolog;
            string ide = "<ide>";
            ide = ide + "<cUF>" + cUF_RN + "</cUF>";
            ide = ide + "<cNF>" + this.codigoSeguranca() + "</cNF>";
            ide = ide + "<natOp>" + cNATOP_VENDA + "</natOp>";
            ide = ide + "<indPag>" + cINDPAG_AVISTA + "</indPag>";
            ide = ide + "<mod>" + cMOD_NFCE + "</mod>";
            // The series goes in unpadded here but padded to 3 inside the key.
            ide = ide + "<serie>" + Settings.Default.nfce_serie + "</serie>";
            ide = ide + "<nNF>" + this.numeroDocFiscal() + "</nNF>";
            ide = ide + "<dhEmi>" + this.dataHoraEmissaoFormatada() + "</dhEmi>";
            ide = ide + "<tpNF>" + cTPNF_SAIDA + "</tpNF>";
            ide = ide + "<idDest>" + cIDDEST_OPINT + "</idDest>";
            ide = ide + "<cMunFG>" + cEMPRESA_COD_MUN_IBGE + "</cMunFG>";
            ide = ide + "<tpImp>" + cTPIMP_NFCE + "</tpImp>";
            ide = ide + "<tpEmis>" + cTPEMIS_NORMAL + "</tpEmis>";
            ide = ide + "<cDV>" + this.chaveAcessoDV + "</cDV>";

            // The test-environment setting picks cTPAMB_HOMOLOG or cTPAMB_PRODUCAO, the same
            // switch gerarNFCe uses for the component's environment.
            if (ambiente)
            {
                ide = ide + "<tpAmb>" + cTPAMB_HOMOLOG + "</tpAmb>";
            }
            else
            {
                ide = ide + "<tpAmb>" + cTPAMB_PRODUCAO + "</tpAmb>";
            }

            ide = ide + "<finNFe>" + cFINNFE_NORMAL + "</finNFe>";
            ide = ide + "<indFinal>" + cINDFINAL_CONS_FINAL + "</indFinal>";
            ide = ide + "<indPres>" + cINDPRES_OP_PRESENCIAL + "</indPres>";
            ide = ide + "<procEmi>" + cPROCEMI_APP_CONTRIB + "</procEmi>";
            ide = ide + "<verProc>" + cVERPROC_APP_EMISSOR + "</verProc>";
            ide = ide + "</ide>";

            return ide;
        }

        /// <summary>
        /// Wraps all groups in &lt;infNFe&gt;, whose Id is "NFe" plus the 44-digit key, in the
        /// fixed order ide, emit, one det per item, total, transp, pag, infAdic.
        /// </summary>
        private string tagInfNFe()
        {
            string chNFe = this.chaveAcesso + this.chaveAcessoDV;
            // cUF, AAMM, CNPJ, mod, serie, numero, forma de emissao e codigo

            string infNFe = "<infNFe versao=" + '\u0022' + cVERSAO310 + '\u0022' + " Id=" + '\u0022' + "NFe" + chNFe + '\u0022' + ">";

            infNFe = infNFe + tagIde();
            infNFe = infNFe + tagEmit();

            foreach (Item it in venda.itens)
            {
                infNFe = infNFe + tagDet(it);
            }

            infNFe = infNFe + tagTotal();
            infNFe = infNFe + tagTransp();
            infNFe = infNFe + tagPag();
            infNFe = infNFe + tagInfAdic();

            infNFe = infNFe + "</infNFe>";

            return infNFe;
        }

        /// <summary>
        /// Returns the complete unsigned &lt;NFe&gt; element in the portal namespace; it recomputes
        /// the key itself before building the inner groups.
        /// </summary>
        private string gerarTagNFe()
        {
            string nfe_xml = "<NFe xmlns=" + '\u0022' + "http://www.portalfiscal.inf.br/nfe" + '\u0022' + ">"; // nfe_xml que é a tag <NFE>

            this.gerarChaveAcesso(); // Gerando a chave de acesso

            nfe_xml = nfe_xml + this.tagInfNFe();

            nfe_xml = nfe_xml + "</NFe>";

            return nfe_xml;
        }

        /// <summary>
        /// Writes the unsigned XML, signs it, and submits it synchronously. A send error is shown in
        /// a message box and thrown on to the caller.
        /// </summary>
        public string gerarNFCe()
        {
            // The key is computed here and again inside gerarTagNFe; both runs read the same sale
            // and settings, so they give the same result.
            this.gerarChaveAcesso();
            string nfce_xml = this.gerarTagNFe();
            // The unsigned XML is saved as nfce.xml in the application folder, overwriting the
            // previous sale's file.
            string caminho = AppDomain.CurrentDomain.BaseDirectory + "nfce.xml";
            File.WriteAllText(caminho, nfce_xml);

            string subject = Settings.Default.certificate_subject;
            string token = "CSC_TOKEN_PLACEHOLDER";
            string tokenID = "000001";

            // The same setting that chose <tpAmb> also picks the component's environment, keeping
            // the XML and the target environment consistent.
            if (Settings.Default.nfce_homolog)
            {
                this.spdNFCe.Ambiente = NFCeX.AmbienteKindNFCe.akHomologacao;
            }
            else
            {
                this.spdNFCe.Ambiente = NFCeX.AmbienteKindNFCe.akProducao;
            }
            this.spdNFCe.UF = cEMPRESA_UF;
            this.spdNFCe.CNPJ = cEMPRESA_CNPJ;
            this.spdNFCe.ArquivoServidoresHom = @"C:\Program Files\TecnoSpeed\NFCe\arquivos\nfceServidoresHom.ini";
            this.spdNFCe.ArquivoServidoresProd = @"C:\Program Files\TecnoSpeed\NFCe\arquivos\nfceServidoresProd.ini";
            this.spdNFCe.DiretorioEsquemas = @"C:\Program Files\TecnoSpeed\NFCe\arquivos\Esquemas\";
            this.spdNFCe.DiretorioTemplates = @"C:\Program Files\TecnoSpeed\NFCe\arquivos\Templates\";
            this.spdNFCe.DiretorioLog = AppDomain.CurrentDomain.BaseDirectory + @"Log\";
            this.spdNFCe.DiretorioLogErro = AppDomain.CurrentDomain.BaseDirectory + @"LogErro\";
            this.spdNFCe.DiretorioTemporario = AppDomain.CurrentDomain.BaseDirectory + @"Temporario\";
            this.spdNFCe.DiretorioXmlDestinatario = AppDomain.CurrentDomain.BaseDirectory + @"XmlDestinatario";
            this.spdNFCe.TipoCertificado = NFCeX.CertificadoKind.ctFile;
            this.spdNFCe.NomeCertificado = subject;
            this.spdNFCe.VersaoManual = NFCeX.VersaoManualNFCe.vm50b;
            this.spdNFCe.ConexaoSegura = true;
            this.spdNFCe.ValidarEsquemaAntesEnvio = true;
            this.spdNFCe.MaxSizeLoteEnvio = 500;
            this.spdNFCe.CaracteresRemoverAcentos = "áéíóúàèìòùâêîôûäëïöüãõñçÁÉÍÓÚÀÈÌÒÙÂÊÎÔÛÄËÏÖÜÃÕÑ";
            this.spdNFCe.AnexarDanfcePDF = true;
            this.spdNFCe.ServidorSmtp = "smtp.gmail.com";
            this.spdNFCe.EmailRemetente = "remetente@loja.example";
            this.spdNFCe.EmailDestinatario = "destinatario@loja.example";
            this.spdNFCe.AssuntoEmail = "Exemplo de envio de DANFE por email";
            this.spdNFCe.MensagemEmail = "O arquivo está anexo.";
            this.spdNFCe.UsuarioEmail = "remetente@loja.example";
            this.spdNFCe.SenhaEmail = "EMAIL_PASSWORD_PLACEHOLDER";
            this.spdNFCe.AutenticacaoEmail = true;
            this.spdNFCe.PortaEmail = 587;
            this.spdNFCe.LogotipoEmitente = @"";
            this.spdNFCe.InfCPlMaxCol = 68;
            this.spdNFCe.InfCplMaxRow = 7;
            this.spdNFCe.FraseContingencia = @"Danfe em contingência - Impresso em decorrência de problemas técnicos.";
            this.spdNFCe.FraseHomologacao = "SEM VALOR FISCAL";
            this.spdNFCe.ModeloDanfce = this.spdNFCe.DiretorioTemplates + @"Danfce\retrato.rtm";
            this.spdNFCe.QtdeCopias = 1;
            this.spdNFCe.TokenNFCe  = token;
            this.spdNFCe.IdTokenNFCe = tokenID;
            // The signed XML is kept in nfce_ass and parsed into xNFe before sending, so the key
            // getters and the QR-code link work even if the send throws.
            this.nfce_ass = this.spdNFCe.AssinarNota(nfce_xml);
            xNFe.LoadXml(this.nfce_ass);

            caminho = AppDomain.CurrentDomain.BaseDirectory + "nfce_ass.xml";
            File.WriteAllText(caminho, this.nfce_ass); // cada vez q for salvar o mesmo object a string será sobrescrita
            
            try
            {
                // If this throws, retEnviNFe.xml is not rewritten.
                string lote_xml = this.spdNFCe.EnviarNFSincrono("0001", nfce_ass, false);
                // The reply is parsed before it is saved, so reply text that is not well-formed
                // XML throws and skips writing retEnviNFe.xml.
                xRetEnviNFe.LoadXml(lote_xml);

                caminho = AppDomain.CurrentDomain.BaseDirectory + "retEnviNFe.xml";
                File.WriteAllText(caminho, lote_xml);
            }
            catch(Exception e)
            {
                // The error is shown to the user and then rethrown unchanged, so the caller still
                // decides how to recover.
                System.Windows.Forms.MessageBox.Show(e.Message);
                throw;
            }
            
            return this.nfce_ass;
        }

        /// <summary>
        /// Asks the component for the QR-code link of the signed XML; gerarNFCe must have signed
        /// first.
        /// </summary>
        public string getLinkQRCode()
        {
            return this.spdNFCe.GetLinkQRCode(this.nfce_ass);
        }

        /// <summary>
        /// Reads the Id attribute of the first &lt;infNFe&gt; in the signed XML and removes the
        /// "NFe" prefix, leaving the 44-digit key.
        /// </summary>
        public string getChaveAcesso()
        {
            return xNFe.GetElementsByTagName("infNFe").Item(0).Attributes.GetNamedItem("Id").InnerText.Replace("NFe", "");
        }

        /// <summary>
        /// Splits the key into 11 groups of 4 separated by spaces; Trim drops the final space. A
        /// key shorter than 44 characters makes Substring throw.
        /// </summary>
        public string getChaveAcessoFormatada()
        {
            string chaveFormatada = "";
            string chave = this.getChaveAcesso();
            for (int i = 0; i < 11; i++)
            {
                chaveFormatada = chaveFormatada + chave.Substring(i * 4, 4) + " ";
            }

            return chaveFormatada.Trim();
        }

        /// <summary>
        /// Returns &lt;cNF&gt;, which holds the sale number padded to 8 digits, not &lt;nNF&gt;.
        /// </summary>
        public string getNFCeNumero()
        {
            return xNFe.GetElementsByTagName("cNF").Item(0).InnerXml;
        }

        internal string getNFCeSerie()
        {
            return xNFe.GetElementsByTagName("serie").Item(0).InnerXml;
        }

        /// <summary>
        /// Pads the series to 3 digits, the width it has inside the key.
        /// </summary>
        internal string getNFCeSerieFormatada()
        {
            return this.getNFCeSerie().PadLeft(3, '0');
        }

        /// <summary>
        /// Emission date from &lt;dhEmi&gt;, shown as dd/MM/yyyy HH:mm:ss through formatarData.
        /// </summary>
        internal string getNFCeDataEmissao()
        {
            return this.formatarData(xNFe.GetElementsByTagName("dhEmi").Item(0).InnerXml);
        }

        /// <summary>
        /// Protocol number from the first &lt;nProt&gt; in the reply; the reply document stays
        /// empty unless the send returned.
        /// </summary>
        public string getNFCeProtAutorizacao()
        {
            return xRetEnviNFe.GetElementsByTagName("nProt").Item(0).InnerXml;
        }

        /// <summary>
        /// Groups the protocol as 4, 4, 4 and 3 characters separated by spaces; fewer than 15
        /// characters makes Substring throw, and anything past 15 is dropped.
        /// </summary>
        public string getNFCeProtAutorizacaoFormatado()
        {
            string p = this.getNFCeProtAutorizacao();
            string prot_formatado = "";

            prot_formatado = prot_formatado + p.Substring(0, 4);
            prot_formatado = prot_formatado + " "; 
            prot_formatado = prot_formatado + p.Substring(4, 4);
            prot_formatado = prot_formatado + " ";
            prot_formatado = prot_formatado + p.Substring(8, 4);
            prot_formatado = prot_formatado + " ";
            prot_formatado = prot_formatado + p.Substring(12, 3);

            return prot_formatado;
        }

        /// <summary>
        /// Authorization date from &lt;dhRecbto&gt; in the reply, formatted like the emission date.
        /// </summary>
        internal string getNFCeDataAutorizacao()
        {
            return this.formatarData(xRetEnviNFe.GetElementsByTagName("dhRecbto").Item(0).InnerXml);
        }

        internal string getNFCeURLConsulta()
        {
            return cURL_CONSULTA_RN;
        }
    }
}
