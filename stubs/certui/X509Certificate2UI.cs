/*
 * Stand-in for the Windows certificate selection dialog (System.Security's X509Certificate2UI),
 * which Mono lacks: compiled into BranoRia off Windows only, with the one member ConfigForm calls.
 * A modal dialog lists the given certificates by subject; OK returns the chosen one.
 */
using System.Windows.Forms;

namespace System.Security.Cryptography.X509Certificates
{
    public static class X509Certificate2UI
    {
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title, string message, X509SelectionFlag selectionFlag)
        {
            var selected = new X509Certificate2Collection();
            using (var form = new Form { Text = title, Width = 480, Height = 300, StartPosition = FormStartPosition.CenterScreen })
            {
                // Each row shows only the certificate's subject, whereas the Windows dialog also
                // shows the issuer, expiry and other columns.
                var list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Subject",
                    SelectionMode = selectionFlag == X509SelectionFlag.MultiSelection ? SelectionMode.MultiExtended : SelectionMode.One };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                var cancel = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                buttons.Controls.AddRange(new Control[] { ok, cancel });
                form.Controls.AddRange(new Control[] { list, buttons, new Label { Text = message, Dock = DockStyle.Top } });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                foreach (X509Certificate2 certificate in certificates)
                {
                    list.Items.Add(certificate);
                }

                if (form.ShowDialog() == DialogResult.OK)
                {
                    foreach (X509Certificate2 certificate in list.SelectedItems)
                    {
                        selected.Add(certificate);
                    }
                }
            }
            return selected;
        }
    }
}
