namespace AtualizadorDeFirmware
{
    partial class frmProgresso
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgresso));
            this.prb = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.backDoWork = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // prb
            // 
            this.prb.Location = new System.Drawing.Point(5, 89);
            this.prb.Name = "prb";
            this.prb.Size = new System.Drawing.Size(547, 30);
            this.prb.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.Blue;
            this.lblStatus.Location = new System.Drawing.Point(15, 18);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(537, 58);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Tag = "7";
            this.lblStatus.Text = "Atualizador de FW";
            this.lblStatus.Click += new System.EventHandler(this.lblStatus_Click);
            // 
            // backDoWork
            // 
            this.backDoWork.WorkerReportsProgress = true;
            this.backDoWork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backDoWork_DoWork);
            this.backDoWork.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backDoWork_ProgressChanged);
            // 
            // frmProgresso
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(566, 133);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.prb);
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmProgresso";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "6";
            this.Text = "Por favor Aguarde:";
            this.Load += new System.EventHandler(this.frmProgresso_Load);
            this.Shown += new System.EventHandler(this.frmProgresso_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmProgresso_KeyDown);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ProgressBar prb;
        private System.Windows.Forms.Label lblStatus;
        private System.ComponentModel.BackgroundWorker backDoWork;
    }
}
