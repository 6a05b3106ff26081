namespace BranoRia.branoria.config
{
    partial class ConfigForm
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.btnPrinterConfig = new System.Windows.Forms.Button();
            this.btnCertificateConfig = new System.Windows.Forms.Button();
            this.edtCertificado = new System.Windows.Forms.TextBox();
            this.edtImpressora = new System.Windows.Forms.TextBox();
            this.labelNFCeUltimoNumero = new System.Windows.Forms.Label();
            this.edtNFCeUltimoNumero = new System.Windows.Forms.NumericUpDown();
            this.chkNFCeHomlogacao = new System.Windows.Forms.CheckBox();
            this.labelNFCeSerie = new System.Windows.Forms.Label();
            this.edtNFCeSerie = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.edtNFCeUltimoNumero)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtNFCeSerie)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPrinterConfig
            // 
            this.btnPrinterConfig.Location = new System.Drawing.Point(15, 135);
            this.btnPrinterConfig.Name = "btnPrinterConfig";
            this.btnPrinterConfig.Size = new System.Drawing.Size(75, 23);
            this.btnPrinterConfig.TabIndex = 0;
            this.btnPrinterConfig.Text = "Impressora...";
            this.btnPrinterConfig.UseVisualStyleBackColor = true;
            this.btnPrinterConfig.Click += new System.EventHandler(this.btnPrinterConfig_Click);
            // 
            // btnCertificateConfig
            // 
            this.btnCertificateConfig.Location = new System.Drawing.Point(15, 60);
            this.btnCertificateConfig.Name = "btnCertificateConfig";
            this.btnCertificateConfig.Size = new System.Drawing.Size(75, 23);
            this.btnCertificateConfig.TabIndex = 1;
            this.btnCertificateConfig.Text = "Certificado...";
            this.btnCertificateConfig.UseVisualStyleBackColor = true;
            this.btnCertificateConfig.Click += new System.EventHandler(this.btnCertificateConfig_Click);
            // 
            // edtCertificado
            // 
            this.edtCertificado.Location = new System.Drawing.Point(96, 60);
            this.edtCertificado.Multiline = true;
            this.edtCertificado.Name = "edtCertificado";
            this.edtCertificado.Size = new System.Drawing.Size(378, 61);
            this.edtCertificado.TabIndex = 4;
            // 
            // edtImpressora
            // 
            this.edtImpressora.Location = new System.Drawing.Point(96, 138);
            this.edtImpressora.Name = "edtImpressora";
            this.edtImpressora.Size = new System.Drawing.Size(378, 20);
            this.edtImpressora.TabIndex = 5;
            // 
            // labelNFCeUltimoNumero
            // 
            this.labelNFCeUltimoNumero.AutoSize = true;
            this.labelNFCeUltimoNumero.Location = new System.Drawing.Point(12, 9);
            this.labelNFCeUltimoNumero.Name = "labelNFCeUltimoNumero";
            this.labelNFCeUltimoNumero.Size = new System.Drawing.Size(107, 13);
            this.labelNFCeUltimoNumero.TabIndex = 6;
            this.labelNFCeUltimoNumero.Text = "NFCe Último número:";
            // 
            // edtNFCeUltimoNumero
            // 
            this.edtNFCeUltimoNumero.Location = new System.Drawing.Point(15, 25);
            this.edtNFCeUltimoNumero.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.edtNFCeUltimoNumero.Name = "edtNFCeUltimoNumero";
            this.edtNFCeUltimoNumero.Size = new System.Drawing.Size(104, 20);
            this.edtNFCeUltimoNumero.TabIndex = 7;
            // 
            // chkNFCeHomlogacao
            // 
            this.chkNFCeHomlogacao.AutoSize = true;
            this.chkNFCeHomlogacao.Checked = true;
            this.chkNFCeHomlogacao.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNFCeHomlogacao.Location = new System.Drawing.Point(250, 24);
            this.chkNFCeHomlogacao.Name = "chkNFCeHomlogacao";
            this.chkNFCeHomlogacao.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkNFCeHomlogacao.Size = new System.Drawing.Size(224, 17);
            this.chkNFCeHomlogacao.TabIndex = 8;
            this.chkNFCeHomlogacao.Text = "Emitir NFCe no ambiente de homologação";
            this.chkNFCeHomlogacao.UseVisualStyleBackColor = true;
            // 
            // labelNFCeSerie
            // 
            this.labelNFCeSerie.AutoSize = true;
            this.labelNFCeSerie.Location = new System.Drawing.Point(125, 9);
            this.labelNFCeSerie.Name = "labelNFCeSerie";
            this.labelNFCeSerie.Size = new System.Drawing.Size(64, 13);
            this.labelNFCeSerie.TabIndex = 9;
            this.labelNFCeSerie.Text = "NFCe Série:";
            // 
            // edtNFCeSerie
            // 
            this.edtNFCeSerie.Location = new System.Drawing.Point(128, 24);
            this.edtNFCeSerie.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.edtNFCeSerie.Name = "edtNFCeSerie";
            this.edtNFCeSerie.Size = new System.Drawing.Size(90, 20);
            this.edtNFCeSerie.TabIndex = 10;
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 165);
            this.Controls.Add(this.edtNFCeSerie);
            this.Controls.Add(this.labelNFCeSerie);
            this.Controls.Add(this.chkNFCeHomlogacao);
            this.Controls.Add(this.edtNFCeUltimoNumero);
            this.Controls.Add(this.labelNFCeUltimoNumero);
            this.Controls.Add(this.edtImpressora);
            this.Controls.Add(this.edtCertificado);
            this.Controls.Add(this.btnCertificateConfig);
            this.Controls.Add(this.btnPrinterConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConfigForm";
            this.Load += new System.EventHandler(this.ConfigForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.edtNFCeUltimoNumero)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtNFCeSerie)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnPrinterConfig;
        private System.Windows.Forms.Button btnCertificateConfig;
        private System.Windows.Forms.TextBox edtCertificado;
        private System.Windows.Forms.TextBox edtImpressora;
        private System.Windows.Forms.Label labelNFCeUltimoNumero;
        private System.Windows.Forms.NumericUpDown edtNFCeUltimoNumero;
        private System.Windows.Forms.CheckBox chkNFCeHomlogacao;
        private System.Windows.Forms.Label labelNFCeSerie;
        private System.Windows.Forms.NumericUpDown edtNFCeSerie;
    }
}
