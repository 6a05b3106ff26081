/*
 * Login dialog that fills user and domain from the saved settings. Entrar asks LoginService for a
 * token and UserService for its user, then has ProdutoService refresh the local catalogue for the
 * user's domain, and only after that closes with OK.
 */
using System;
using System.Windows.Forms;
using BranoRia.calrivio.common;
using BranoRia.calrivio.user;
using BranoRia.pdv.produto;

namespace BranoRia.calrivio.login
{
    internal class LoginForm : Form
    {
        private TextBox edtUsername;
        private TextBox edtPassword;
        private TextBox edtDomainName;
        private Button btnOk;
        private Button btnCancel;

        public LoginForm()
        {
            InitializeComponent();

            edtUsername.Text   = Properties.Settings.Default.username;
            edtDomainName.Text = Properties.Settings.Default.domain_name;
        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            // Disabled during the awaits so that Enter or a second click can't start a parallel
            // login.
            btnOk.Enabled = false;
            Token token = await new LoginService().loginAsync(new Login
            {
                username    = edtUsername.Text,
                password    = edtPassword.Text,
                domain_name = edtDomainName.Text
            });
            // A null token skips the user lookup; either null leads to the warning, and the form
            // stays open for another attempt.
            User user = token == null ? null : await new UserService().getUser(token.user_id);
            btnOk.Enabled = true;

            if (user == null)
            {
                MessageBox.Show(this, "Usuário, senha ou domínio inválido.", "Login",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Atualizando o catálogo local com os produtos do domínio do usuário
            await new ProdutoService().getEntities(user.domain_id);

            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            var labelUsername   = new Label { Text = "Usuário:", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            var labelPassword   = new Label { Text = "Senha:", Location = new System.Drawing.Point(12, 45), AutoSize = true };
            var labelDomainName = new Label { Text = "Domínio:", Location = new System.Drawing.Point(12, 75), AutoSize = true };
            this.edtUsername    = new TextBox { Name = "edtUsername", Location = new System.Drawing.Point(90, 12), Width = 200 };
            this.edtPassword    = new TextBox { Name = "edtPassword", Location = new System.Drawing.Point(90, 42), Width = 200, UseSystemPasswordChar = true };
            this.edtDomainName  = new TextBox { Name = "edtDomainName", Location = new System.Drawing.Point(90, 72), Width = 200 };
            this.btnOk          = new Button { Name = "btnOk", Text = "Entrar", Location = new System.Drawing.Point(134, 110) };
            this.btnCancel      = new Button { Name = "btnCancel", Text = "Cancelar", Location = new System.Drawing.Point(215, 110), DialogResult = DialogResult.Cancel };
            this.btnOk.Click   += new System.EventHandler(this.btnOk_Click);

            this.AcceptButton    = this.btnOk;
            this.CancelButton    = this.btnCancel;
            this.ClientSize      = new System.Drawing.Size(304, 145);
            this.Controls.AddRange(new Control[] { labelUsername, labelPassword, labelDomainName, edtUsername, edtPassword, edtDomainName, btnOk, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox     = false;
            this.MinimizeBox     = false;
            this.Name            = "LoginForm";
            this.StartPosition   = FormStartPosition.CenterScreen;
            this.Text            = "BranoRia - Login";
        }
    }
}
