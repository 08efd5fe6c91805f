namespace AtualizadorDeFirmware
{
    partial class frmEnviarFirmware
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCaminho = new System.Windows.Forms.Label();
            this.txtCaminho = new System.Windows.Forms.TextBox();
            this.btnProcurar = new System.Windows.Forms.Button();
            this.lblNumero = new System.Windows.Forms.Label();
            this.txtNumero = new System.Windows.Forms.TextBox();
            this.chkIgnorarVersao = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnEnviar = new System.Windows.Forms.Button();
            this.btnSair = new System.Windows.Forms.Button();
            this.dlgArquivo = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // lblCaminho
            // 
            this.lblCaminho.Location = new System.Drawing.Point(12, 15);
            this.lblCaminho.Name = "lblCaminho";
            this.lblCaminho.Size = new System.Drawing.Size(440, 18);
            this.lblCaminho.TabIndex = 0;
            this.lblCaminho.Tag = "3";
            // 
            // txtCaminho
            // 
            this.txtCaminho.Location = new System.Drawing.Point(12, 36);
            this.txtCaminho.Name = "txtCaminho";
            this.txtCaminho.Size = new System.Drawing.Size(400, 22);
            this.txtCaminho.TabIndex = 1;
            // 
            // btnProcurar
            // 
            this.btnProcurar.Location = new System.Drawing.Point(418, 35);
            this.btnProcurar.Name = "btnProcurar";
            this.btnProcurar.Size = new System.Drawing.Size(34, 24);
            this.btnProcurar.TabIndex = 2;
            this.btnProcurar.Text = "...";
            this.btnProcurar.Click += new System.EventHandler(this.btnProcurar_Click);
            // 
            // lblNumero
            // 
            this.lblNumero.Location = new System.Drawing.Point(12, 70);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new System.Drawing.Size(160, 18);
            this.lblNumero.TabIndex = 3;
            this.lblNumero.Tag = "4";
            // 
            // txtNumero
            // 
            this.txtNumero.Location = new System.Drawing.Point(12, 91);
            this.txtNumero.Name = "txtNumero";
            this.txtNumero.Size = new System.Drawing.Size(80, 22);
            this.txtNumero.TabIndex = 4;
            this.txtNumero.Text = "1";
            // 
            // chkIgnorarVersao
            // 
            this.chkIgnorarVersao.Enabled = false;
            this.chkIgnorarVersao.Location = new System.Drawing.Point(200, 91);
            this.chkIgnorarVersao.Name = "chkIgnorarVersao";
            this.chkIgnorarVersao.Size = new System.Drawing.Size(250, 22);
            this.chkIgnorarVersao.TabIndex = 5;
            this.chkIgnorarVersao.Tag = "41";
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = System.Drawing.Color.Blue;
            this.lblStatus.Location = new System.Drawing.Point(12, 125);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(440, 58);
            this.lblStatus.TabIndex = 6;
            // 
            // btnEnviar
            // 
            this.btnEnviar.Location = new System.Drawing.Point(256, 192);
            this.btnEnviar.Name = "btnEnviar";
            this.btnEnviar.Size = new System.Drawing.Size(95, 28);
            this.btnEnviar.TabIndex = 7;
            this.btnEnviar.Tag = "1";
            this.btnEnviar.Click += new System.EventHandler(this.btnEnviar_Click);
            // 
            // btnSair
            // 
            this.btnSair.Location = new System.Drawing.Point(357, 192);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new System.Drawing.Size(95, 28);
            this.btnSair.TabIndex = 8;
            this.btnSair.Tag = "2";
            this.btnSair.Click += new System.EventHandler(this.btnSair_Click);
            // 
            // dlgArquivo
            // 
            this.dlgArquivo.Filter = "Firmware (*.top;*.in3)|*.top;*.in3";
            // 
            // frmEnviarFirmware
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 232);
            this.Controls.Add(this.lblCaminho);
            this.Controls.Add(this.txtCaminho);
            this.Controls.Add(this.btnProcurar);
            this.Controls.Add(this.lblNumero);
            this.Controls.Add(this.txtNumero);
            this.Controls.Add(this.chkIgnorarVersao);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnEnviar);
            this.Controls.Add(this.btnSair);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmEnviarFirmware";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "5";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblCaminho;
        private System.Windows.Forms.TextBox txtCaminho;
        private System.Windows.Forms.Button btnProcurar;
        private System.Windows.Forms.Label lblNumero;
        private System.Windows.Forms.TextBox txtNumero;
        private System.Windows.Forms.CheckBox chkIgnorarVersao;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnEnviar;
        private System.Windows.Forms.Button btnSair;
        private System.Windows.Forms.OpenFileDialog dlgArquivo;
    }
}
