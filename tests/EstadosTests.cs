using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using AtualizadorDeFirmware.Entidades;
using AtualizadorDeFirmware.Estados;
using SimuladorInner;
using Xunit;

namespace AtualizadorDeFirmware.Tests
{
    /// <summary>
    /// Runs the sending states one pass at a time; a send fails while no terminal is connected.
    /// </summary>
    public class EstadosTests : IDisposable
    {
        private readonly Inner inner = new Inner { Numero = 1, Comunicacao = new InnerComunicacao(3570), ler = new TratadorTop(),
            worker = new BackgroundWorker { WorkerReportsProgress = true }, VersaoArquivo = new Produto { LinhaProduto = 18 } };
        private Terminal terminal;

        public EstadosTests()
        {
            Utils.idioma = "Portugues";
        }

        public void Dispose()
        {
            if (terminal != null)
                terminal.Parar();
            new Brimeno.Inner.Interface.InnerInterface().FinishComm();
        }

        [Fact]
        public void UltimoPacoteQueFalhaUmaVezSegueParaALeituraQuandoEnviado()
        {
            var conectado = new ManualResetEvent(false);
            inner.Comunicacao.InnerInterface.OnConnected += (o, c) => conectado.Set();
            inner.Comunicacao.AbrirPorta();
            // Reading Handle creates the handle of the form the states report to.
            inner.FrmProgresso = new frmProgresso(1, "", new Label(), false);
            Assert.NotEqual(IntPtr.Zero, inner.FrmProgresso.Handle);
            // At 45000 bytes per packet this is the number of the last packet.
            inner.NumPacote = inner.ler.ArrayProgMemCripto.Length / 45000;

            // No terminal is connected yet, so this pass fails and the state stays EnviarFirmware.
            EnviarFirmware.getInstance().ProcessarComando(inner);
            Assert.IsType<EnviarFirmware>(inner.EstadoAtual);

            terminal = new Terminal { Registro = _ => { } };
            terminal.Iniciar();
            Assert.True(conectado.WaitOne(10000));
            inner.EstadoAtual.ProcessarComando(inner);

            // After the last packet goes through, the packet number returns to 0.
            Assert.Equal(0, inner.NumPacote);
            Assert.IsType<RequisicaoGenerica>(inner.ProximoEstado);
        }

        [Fact]
        public void PaginaQueFalhaEEnviadaDeNovoAteAcabaremAsTentativas()
        {
            inner.ler.ArrayPaginas = new byte[3 * 45000];
            inner.ler.pacoteMaximo = 3;
            inner.NumPacote = 1;

            EnviarPaginas.getInstance().ProcessarComando(inner);
            Assert.IsType<EnviarPaginas>(inner.EstadoAtual);
            Assert.False(inner.Finalizar);

            // With no attempts left, the next failure ends the run with message 19.
            inner.Tentativas = -1;
            inner.EstadoAtual.ProcessarComando(inner);
            Assert.True(inner.Finalizar);
            Assert.Equal(Utils.ResolveResString(19), inner.MensagemErro);

            // A new communication object that was never opened is used for the check of the pages
            // sent.
            inner.Comunicacao = new InnerComunicacao(3570);
            VerificarPaginasEnviadas.getInstance().ProcessarComando(inner);
            Assert.Equal(Utils.ResolveResString(25), inner.MensagemErro);
        }
    }
}
