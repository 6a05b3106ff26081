/*
 * Stand-in for the commercial NFC-e component (NFCeX.spdNFCeX) and for the state tax authority
 * that it calls, which can't be had here. Compiled into BranoRia in place of the component, with
 * only the members that VendaNFCe310 uses: it signs the invoice with a certificate from the
 * user's store, authorises it by checking that signature, and builds the QR-code link.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace NFCeX
{
    public class spdNFCeX
    {
        private const string cNAMESPACE_NFE = "http://www.portalfiscal.inf.br/nfe";
        private const string cURL_QRCODE_HOM_RN = "http://hom.nfce.set.rn.gov.br/consultarNFCe.aspx";
        private const string cURL_QRCODE_PROD_RN = "http://nfce.set.rn.gov.br/consultarNFCe.aspx";

        // Last protocol sequence handed out; each authorisation takes the next one.
        private static long sequenciaProtocolo = DateTime.Now.Ticks / TimeSpan.TicksPerSecond % 10000000000L;

        public AmbienteKindNFCe Ambiente { get; set; }
        public string UF { get; set; }
        public string CNPJ { get; set; }
        public string ArquivoServidoresHom { get; set; }
        public string ArquivoServidoresProd { get; set; }
        public string DiretorioEsquemas { get; set; }
        public string DiretorioTemplates { get; set; }
        public string DiretorioLog { get; set; }
        public string DiretorioLogErro { get; set; }
        public string DiretorioTemporario { get; set; }
        public string DiretorioXmlDestinatario { get; set; }
        public CertificadoKind TipoCertificado { get; set; }
        public string NomeCertificado { get; set; }
        public VersaoManualNFCe VersaoManual { get; set; }
        public bool ConexaoSegura { get; set; }
        public bool ValidarEsquemaAntesEnvio { get; set; }
        public int MaxSizeLoteEnvio { get; set; }
        public string CaracteresRemoverAcentos { get; set; }
        public bool AnexarDanfcePDF { get; set; }
        public string ServidorSmtp { get; set; }
        public string EmailRemetente { get; set; }
        public string EmailDestinatario { get; set; }
        public string AssuntoEmail { get; set; }
        public string MensagemEmail { get; set; }
        public string UsuarioEmail { get; set; }
        public string SenhaEmail { get; set; }
        public bool AutenticacaoEmail { get; set; }
        public int PortaEmail { get; set; }
        public string LogotipoEmitente { get; set; }
        public int InfCPlMaxCol { get; set; }
        public int InfCplMaxRow { get; set; }
        public string FraseContingencia { get; set; }
        public string FraseHomologacao { get; set; }
        public string ModeloDanfce { get; set; }
        public int QtdeCopias { get; set; }
        public string TokenNFCe { get; set; }
        public string IdTokenNFCe { get; set; }

        /// <summary>
        /// Signs infNFe (enveloped, C14N, SHA-1, RSA-SHA1) with the certificate of CurrentUser\My
        /// whose subject is NomeCertificado, and returns the signed XML.
        /// </summary>
        public string AssinarNota(string xml)
        {
            X509Certificate2 certificado;
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                certificado = store.Certificates.Cast<X509Certificate2>()
                                   .FirstOrDefault(c => c.Subject == NomeCertificado && c.HasPrivateKey);
            }
            finally
            {
                store.Close();
            }
            if (certificado == null)
            {
                throw new CryptographicException("Certificado não encontrado ou sem chave privada: " + NomeCertificado);
            }

            XmlDocument doc = carregar(xml);
            XmlElement infNFe = (XmlElement)doc.GetElementsByTagName("infNFe")[0];

            SignedXml signedXml = new SignedXml(doc) { SigningKey = certificado.GetRSAPrivateKey() };
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigCanonicalizationUrl;
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

            Reference reference = new Reference("#" + infNFe.GetAttribute("Id")) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());
            signedXml.AddReference(reference);

            signedXml.KeyInfo = new KeyInfo();
            signedXml.KeyInfo.AddClause(new KeyInfoX509Data(certificado));
            signedXml.ComputeSignature();

            infNFe.ParentNode.AppendChild(doc.ImportNode(signedXml.GetXml(), true));
            return doc.OuterXml;
        }

        /// <summary>
        /// The authority's synchronous authorisation: a signature that verifies against the
        /// certificate in the XML is authorised (cStat 100 in protNFe), any other is refused with
        /// cStat 297.
        /// </summary>
        public string EnviarNFSincrono(string lote, string xml, bool compactar)
        {
            // This stub checks only the signature, using the key of the certificate carried in the
            // XML, and ignores lote and compactar. The tax authority also validates the schema,
            // its business rules and the certificate itself before it authorises a note.
            XmlDocument doc = carregar(xml);
            XmlNodeList assinaturas = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            bool valida = false;
            if (assinaturas.Count == 1)
            {
                SignedXml signedXml = new SignedXml(doc);
                signedXml.LoadXml((XmlElement)assinaturas[0]);
                valida = signedXml.CheckSignature();
            }

            string tpAmb = texto(doc, "tpAmb");
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:sszzz", CultureInfo.InvariantCulture);
            string ret = "<retEnviNFe xmlns=\"" + cNAMESPACE_NFE + "\" versao=\"3.10\">"
                       + "<tpAmb>" + tpAmb + "</tpAmb><verAplic>STANDIN</verAplic>";
            if (!valida)
            {
                return ret + "<cStat>297</cStat><xMotivo>Rejeição: Assinatura difere do calculado</xMotivo>"
                           + "<cUF>24</cUF><dhRecbto>" + dhRecbto + "</dhRecbto></retEnviNFe>";
            }

            // This stub builds the protocol number locally from a counter seeded by the clock; no
            // authority issues it.
            string nProt = "124" + DateTime.Now.ToString("yy") + (++sequenciaProtocolo % 10000000000L).ToString("D10");
            return ret + "<cStat>104</cStat><xMotivo>Lote processado</xMotivo><cUF>24</cUF>"
                       + "<dhRecbto>" + dhRecbto + "</dhRecbto>"
                       + "<protNFe versao=\"3.10\"><infProt>"
                       + "<tpAmb>" + tpAmb + "</tpAmb>"
                       + "<chNFe>" + chave(doc) + "</chNFe>"
                       + "<dhRecbto>" + dhRecbto + "</dhRecbto>"
                       + "<nProt>" + nProt + "</nProt>"
                       + "<digVal>" + texto(doc, "DigestValue") + "</digVal>"
                       + "<cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo>"
                       + "</infProt></protNFe></retEnviNFe>";
        }

        /// <summary>
        /// The QR-code link, version 1.00: the parameters, then cHashQRCode, the SHA-1 of the
        /// parameters with TokenNFCe appended.
        /// </summary>
        public string GetLinkQRCode(string xml)
        {
            XmlDocument doc = carregar(xml);
            string parametros = "chNFe=" + chave(doc)
                              + "&nVersao=100"
                              + "&tpAmb=" + texto(doc, "tpAmb")
                              + "&dhEmi=" + hex(Encoding.UTF8.GetBytes(texto(doc, "dhEmi")))
                              + "&vNF=" + texto(doc, "vNF")
                              + "&vICMS=" + texto(doc, "vICMS")
                              + "&digVal=" + hex(Encoding.UTF8.GetBytes(texto(doc, "DigestValue")))
                              + "&cIdToken=" + IdTokenNFCe;
            string hash;
            using (SHA1 sha1 = SHA1.Create())
            {
                hash = hex(sha1.ComputeHash(Encoding.UTF8.GetBytes(parametros + TokenNFCe))).ToUpperInvariant();
            }
            string url = Ambiente == AmbienteKindNFCe.akHomologacao ? cURL_QRCODE_HOM_RN : cURL_QRCODE_PROD_RN;
            return url + "?" + parametros + "&cHashQRCode=" + hash;
        }

        private static XmlDocument carregar(string xml)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);
            return doc;
        }

        private static string texto(XmlDocument doc, string tag)
        {
            return doc.GetElementsByTagName(tag)[0].InnerText;
        }

        private static string chave(XmlDocument doc)
        {
            return ((XmlElement)doc.GetElementsByTagName("infNFe")[0]).GetAttribute("Id").Replace("NFe", "");
        }

        private static string hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }
    }
}
