/*
 * Lets the user choose a printer and a signing certificate and edit the NFCe series, last number
 * and homologation flag, all kept in application settings. Printer and certificate choices are
 * saved as soon as they are picked. The NFCe fields are read from settings in ConfigForm_Load and
 * written back only in ConfigForm_FormClosing. Series and number are stored as strings, so they
 * are parsed into decimals on load and turned back into text on close.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace BranoRia.branoria.config
{
    public partial class ConfigForm : Form
    {
        public ConfigForm()
        {
            InitializeComponent();
        }

        private void btnPrinterConfig_Click(object sender, EventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            // A new PrinterSettings starts on the system default printer, not on the saved
            // printer_name.
            dialog.PrinterSettings = new System.Drawing.Printing.PrinterSettings();

            // Cancelling leaves both the saved printer and the text box unchanged.
            if (DialogResult.OK == dialog.ShowDialog(this))
            {
                Properties.Settings.Default.printer_name = dialog.PrinterSettings.PrinterName;
                Properties.Settings.Default.Save();
                edtImpressora.Text = Properties.Settings.Default.printer_name;
            }
        }
        private void btnCertificateConfig_Click(object sender, EventArgs e)
        {
            // Only certificates in the current user's personal store are offered.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection collection = X509Certificate2UI.SelectFromCollection(store.Certificates,
                    "Configurar Certificado", "Selecione um certificado:", X509SelectionFlag.SingleSelection);

            // The collection is empty when the user cancels, which this check guards before
            // indexing [0].
            if (0 < collection.Count)
            {
                // Only the subject text is kept, not the certificate itself.
                Properties.Settings.Default.certificate_subject = collection[0].Subject;
                Properties.Settings.Default.Save();
                edtCertificado.Text = Properties.Settings.Default.certificate_subject;
            }
            store.Close();
        }

        /// <summary>
        /// Runs once, when the window opens, so series, number and checkbox edits survive a visit
        /// to the printer and certificate dialogs.
        /// </summary>
        private void ConfigForm_Load(object sender, EventArgs e)
        {
            chkNFCeHomlogacao.Checked = Properties.Settings.Default.nfce_homolog;
            // decimal.Parse throws on empty or non-numeric text, and setting Value throws outside
            // 0 to 100000000.
            edtNFCeSerie.Value = decimal.Parse(Properties.Settings.Default.nfce_serie);
            edtNFCeUltimoNumero.Value = decimal.Parse(Properties.Settings.Default.nfce_ultimo_numero);

            // The placeholder text lives only in the box and is never saved.
            if (String.IsNullOrWhiteSpace(Properties.Settings.Default.certificate_subject))
            {
                edtCertificado.Text = "Nenhum certificado selecionado";
            } else
            {
                edtCertificado.Text = Properties.Settings.Default.certificate_subject;
            }
            
            if (String.IsNullOrWhiteSpace(Properties.Settings.Default.printer_name))
            {
                edtImpressora.Text = "Nenhuma impressora selecionada";
            }
            else
            {
                edtImpressora.Text = Properties.Settings.Default.printer_name;
            }
        }

        private void ConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, so NFCe edits are saved without a confirm step.
            Properties.Settings.Default.nfce_homolog = chkNFCeHomlogacao.Checked; 
            // Written with the current culture, matching the decimal.Parse read on load.
            Properties.Settings.Default.nfce_serie = edtNFCeSerie.Value.ToString();
            Properties.Settings.Default.nfce_ultimo_numero = edtNFCeUltimoNumero.Value.ToString();

            Properties.Settings.Default.Save();
        }
    }
}
