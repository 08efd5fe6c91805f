using System;
using System.Windows.Forms;
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware
{
    /// <summary>
    /// Main window: picks the firmware file and the terminal number, and runs frmProgresso, which
    /// mirrors its status into lblStatus.
    /// </summary>
    public partial class frmEnviarFirmware : Form
    {
        public frmEnviarFirmware()
        {
            InitializeComponent();
            Utils.NomearControlesTab(this);
            Utils.NomearControle(this);
            if (Utils.CaminhoPadrao != null)
                txtCaminho.Text = Utils.CaminhoPadrao;
        }

        private void btnProcurar_Click(object sender, EventArgs e)
        {
            if (dlgArquivo.ShowDialog(this) == DialogResult.OK)
                txtCaminho.Text = dlgArquivo.FileName;
        }

        /// <summary>
        /// The ignore-version box is enabled as the run leaves HabilitaIgnorarVersao; a disabled box is cleared.
        /// </summary>
        private void btnEnviar_Click(object sender, EventArgs e)
        {
            if (txtCaminho.Text == "")
            {
                MessageBox.Show(Utils.ResolveResString(Utils.errocaminhoVazio), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (MessageBox.Show(Utils.ResolveResString(Utils.desejaEnviarFirmware), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                frmProgresso progresso = new frmProgresso(Utils.RetornaNumero(txtNumero.Text), txtCaminho.Text, lblStatus, chkIgnorarVersao.Checked);
                progresso.ShowDialog(this);
                chkIgnorarVersao.Enabled = progresso.HabilitaIgnorarVersao;
                if (!chkIgnorarVersao.Enabled)
                    chkIgnorarVersao.Checked = false;
            }
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
