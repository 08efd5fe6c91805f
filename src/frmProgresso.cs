/*
 * Progress dialog that runs one firmware update on a BackgroundWorker. Showing the form starts the
 * worker. DoWork validates the file at caminho, stores its version and reader on the Inner, sets
 * Espera with TestarConexao as next step and hands the Inner and worker to
 * InnerBI.IniciarProcesso. The state classes call back into the form from the worker thread, so
 * the status methods go through Invoke and write both this form's label and the caller's label. A
 * normal return sets DialogResult to OK and any exception sets Cancel; HabilitaIgnorarVersao is
 * copied back for the caller in every case.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AtualizadorDeFirmware.Entidades;
using AtualizadorDeFirmware.Estados;
using System.IO;
using Brimeno.Inner.Interface;
using System.Resources;

namespace AtualizadorDeFirmware
{
    public partial class frmProgresso : Form
    {
        string caminho = "";
        public delegate void AtualizaStatus(Label statusLocal, Label statusExterno, string conteudo,bool erro);
        public delegate void DelegaStatus(string conteudo);
        /// <summary>
        /// Read by the caller after the dialog; filled from the Inner in DoWork's finally block.
        /// </summary>
        public bool HabilitaIgnorarVersao;
        public Inner EquipamentoInner;
        public InnerBI innerProcesso;
        
        /// <summary>
        /// Caller's label; every GravarStatus call mirrors the text there.
        /// </summary>
        Label status;
        /// <summary>
        /// Creates the Inner for device number numero with the caller's ignore-version choice.
        /// </summary>
        public frmProgresso(int numero, string caminho,Label status,bool ignorarVersao)
        {
            InitializeComponent();
            this.caminho = caminho;
            this.status = status;
            EquipamentoInner = new Inner();
            EquipamentoInner.Numero = numero;
            EquipamentoInner.IgnorarVersao = ignorarVersao;
            innerProcesso = new InnerBI();
            Utils.NomearControlesTab(this);
            Utils.NomearControle(this);

        }

        /// <summary>
        /// Updates only this form's label, always in blue.
        /// </summary>
        public void SomenteStatus(string valor)
        {
            lblStatus.Text = valor;
            lblStatus.ForeColor = Color.Blue;
        }
        /// <summary>
        /// Writes the same text to both labels, red for errors and blue otherwise.
        /// </summary>
        public void GravarStatus(Label lblLocal, Label lblExterno, string valor,bool erro)
        {
            lblExterno.Text = valor;
            lblLocal.Text = valor;
            if (erro)
            {
                lblExterno.ForeColor = Color.Red;
                lblLocal.ForeColor = Color.Red;
            }
            else
            {
                lblExterno.ForeColor = Color.Blue;
                lblLocal.ForeColor = Color.Blue;
            }
        }
        
        /// <summary>
        /// Replaces |1 in the message with the file version, minor part padded to two digits: 3 and
        /// 7 give 3.07.
        /// </summary>
        public void FirmwareAtualizado()
        {
            Invoke(new AtualizaStatus(GravarStatus), new object[] { lblStatus, status, Utils.ResolveResString(Utils.firmwareAtualizado).Replace("|1", EquipamentoInner.VersaoArquivo.VersaoAlta 
                                                                                                                            + "." + string.Format("{0:D2}",EquipamentoInner.VersaoArquivo.VersaoBaixa)),false });
        }

        /// <summary>
        /// Pumps pending messages, then sets only this form's label through Invoke.
        /// </summary>
        public void AlterarStatus(int IdStatus)
        {
            Application.DoEvents();
            Invoke(new DelegaStatus(SomenteStatus), new object[] { Utils.ResolveResString(IdStatus) });
        }

        public void AtualizarStatus(int IdStatus)
        {
            Invoke(new AtualizaStatus(GravarStatus), new object[] { lblStatus, status, Utils.ResolveResString(IdStatus), false });
        }

        /// <summary>
        /// Fixes the size, then starts the update work.
        /// </summary>
        private void frmProgresso_Shown(object sender, EventArgs e)
        {
            this.Width = 572;
            this.Height = 161;
            backDoWork.RunWorkerAsync();
        }
        
        private void backDoWork_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker bw = (BackgroundWorker)sender;
                TratadorTop ler = new TratadorTop();
                Produto ArquivoProduto = new Produto();
                
                // An invalid file ends at once with ExceptionInterna, whose true status shows the
                // message in red.
                if (!ler.ValidarArquivo(caminho, ref ArquivoProduto))
                    throw new ExceptionInterna(Utils.ResolveResString(Utils.arquivoInvalido), true);
                EquipamentoInner.VersaoArquivo = ArquivoProduto;
                
                EquipamentoInner.ler = ler;

                this.Invoke(new AtualizaStatus(GravarStatus), new object[] { lblStatus, status, Utils.ResolveResString(Utils.iniciandoConexao), false });
                // Set before IniciarProcesso because the steps call FrmProgresso to update status.
                EquipamentoInner.FrmProgresso = this;
                EquipamentoInner.TempoAguardaComando = DateTime.Now;
                // Starts in Espera with TestarConexao queued as the step that follows.
                EquipamentoInner.EstadoAtual = Espera.getInstance();
                EquipamentoInner.ProximoEstado = TestarConexao.getInstance();
                innerProcesso.IniciarProcesso(EquipamentoInner,bw);
            
                this.DialogResult = DialogResult.OK;
            }
            catch (ExceptionInterna com)
            {
                this.Invoke(new AtualizaStatus(GravarStatus), new object[] { lblStatus, status, com.Descricao, com.Status });
                this.DialogResult = DialogResult.Cancel;
            }
            catch (TypeInitializationException)
            {
                // InvokeRequired is true on the worker thread; the direct branch writes only the
                // caller's label and keeps its colour.
                if (InvokeRequired)
                    this.Invoke(new AtualizaStatus(GravarStatus), new object[] { lblStatus, status, Utils.ResolveResString(Utils.versaoDll), true });
                else
                    status.Text = Utils.ResolveResString(Utils.versaoDll);

                this.DialogResult = DialogResult.Cancel;
            }
            catch (FileNotFoundException)
            {
                this.Invoke(new AtualizaStatus(GravarStatus), new object[] { lblStatus, status, Utils.ResolveResString(Utils.DllNaoEncontrada), true });
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception me)
            {
                // Any other error closes the port when the process object has created a
                // connection.
                if (innerProcesso.Com != null)
                    innerProcesso.Com.FecharPorta();
                
                this.Invoke(new AtualizaStatus(GravarStatus), new object[] { lblStatus, status, me.Message, true });
                this.DialogResult = DialogResult.Cancel;

            }
            finally
            {
                HabilitaIgnorarVersao = EquipamentoInner.HabilitaIgnorarVersao;
            }
        }

        private void backDoWork_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                // Values above 100 are skipped; a value out of the bar's range throws and is only
                // written to the console.
                if (e.ProgressPercentage <= 100)
                {
                    prb.Value = e.ProgressPercentage;
                    Application.DoEvents();
                }
            }
            catch (Exception err)
            {
                Console.WriteLine(err);
            }
        }

        private void frmProgresso_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses with Alt or Control held are suppressed.
            if (e.Alt || e.Control)
                e.SuppressKeyPress = true;
        }

        private void frmProgresso_Load(object sender, EventArgs e)
        {
            this.Invoke(new AtualizaStatus(GravarStatus), new object[] { lblStatus, status, Utils.ResolveResString(Utils.iniciandoConexao), false });
        }

        private void lblStatus_Click(object sender, EventArgs e)
        {

        }


    }
}
