/*
 * Holds everything one firmware update shares across its state objects: the current, previous and
 * next EstadoInner, retry and packet counters, progress objects and the open communication link.
 * InnerBI repeatedly calls EstadoAtual.ProcessarComando(this) until Finalizar is true, and each
 * state moves the update along by reassigning EstadoAtual and ProximoEstado. Dispose closes the
 * port and clears Comunicacao.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using AtualizadorDeFirmware.Estados;

namespace AtualizadorDeFirmware.Entidades
{
    public class Inner : IDisposable
    {
        private EstadoInner proximoEstado;
        private EstadoInner estadoAnterior;
        /// <summary>
        /// Every new Inner starts in TestarConexao; states reassign this to move the update along.
        /// </summary>
        private EstadoInner estadoAtual = TestarConexao.getInstance();

        /// <summary>
        /// Assigned by InnerBI.IniciarProcesso before the state loop starts.
        /// </summary>
        public InnerComunicacao Comunicacao;

        public byte[] BufferRecebido { get; set; }
        public int Numero { get; set; }
        public int VersaoModuloBio { get; set; }
        public int Tentativas { get; set; }
        public int NumPacote { get; set; }
        public int RequisicaoBio { get; set; }
        public int CountEventoTimeout { get; set; }
        public Produto VersaoAtual { get; set; }
        public Produto VersaoArquivo { get; set; }
        public bool Finalizar { get; set; }
        public bool IgnorarVersao { get; set; }
        public bool HabilitaIgnorarVersao { get; set; }
        public frmProgresso FrmProgresso { get; set; }
        /// <summary>
        /// States call ReportProgress on this worker, so it must be set before any state runs.
        /// </summary>
        public BackgroundWorker worker { get; set; }
        public List<Dictionary<String, Boolean>> RetornosValidacao;
        public TratadorTop ler { get; set; }
        public String MensagemErro { get; set; }
        public Array ArraySementes { get; set; }
        public DateTime TempoAguardaComando { get; set; }

        public EstadoInner EstadoAtual
        {
            get { return this.estadoAtual; }
            set { this.estadoAtual = value; }
        }

        public EstadoInner ProximoEstado
        {
            get { return this.proximoEstado; }
            set { this.proximoEstado = value; }
        }

        public EstadoInner EstadoAnterior
        {
            get { return this.estadoAnterior; }
            set { this.estadoAnterior = value; }
        }

        /// <summary>
        /// Requires Comunicacao to be set; afterwards it is null, so any later use of the link
        /// fails.
        /// </summary>
        public void Dispose()
        {
            this.Comunicacao.FecharPorta();
            this.Comunicacao = null;
        }
    }
}
