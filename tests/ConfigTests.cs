/*
 * Checks that the configuration form loads the stored NFC-e number, keeps edits made on the form
 * through a reactivation, and writes them to the settings when the form closes.
 */
using System;
using System.Windows.Forms;
using BranoRia.branoria.config;
using BranoRia.Properties;
using Xunit;

namespace BranoRia.Tests
{
    public class ConfigTests : TestBase
    {
        [Fact]
        public void EditsSurviveReactivationAndAreStoredOnClose()
        {
            // This differs from the base's "0", so the loaded value shows the form reads settings
            // when it opens. The base's serie "1" and homologation true likewise make each edit
            // below detectable.
            Settings.Default.nfce_ultimo_numero = "41";
            decimal numeroCarregado = 0;
            Ui(() =>
            {
                using (var form = new ConfigForm())
                {
                    form.Show();
                    numeroCarregado = Get<NumericUpDown>(form, "edtNFCeUltimoNumero").Value;
                    Get<NumericUpDown>(form, "edtNFCeSerie").Value = 3;
                    Get<NumericUpDown>(form, "edtNFCeUltimoNumero").Value = 99;
                    Get<CheckBox>(form, "chkNFCeHomlogacao").Checked = false;
                    // As when the printer or certificate dialog closes.
                    Call(form, "OnActivated", EventArgs.Empty);
                    form.Close();
                }
            });

            Assert.Equal(41m, numeroCarregado);
            Assert.Equal("3", Settings.Default.nfce_serie);
            Assert.Equal("99", Settings.Default.nfce_ultimo_numero);
            Assert.False(Settings.Default.nfce_homolog);
        }
    }
}
