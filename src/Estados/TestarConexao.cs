/*
 * First step: asks the device for its clock without seconds to test the link, allowing 300
 * attempts, and moves on to VersaoFirmware.
 */
using AtualizadorDeFirmware.Entidades;
using Brimeno.Inner.Interface;

namespace AtualizadorDeFirmware.Estados
{
    public class TestarConexao:EstadoInner
    {
        private static TestarConexao conexao;

        public static TestarConexao getInstance()
        {
            if (conexao != null)
                return conexao;

            return new TestarConexao();
        }

        public override void ProcessarComando(Inner inner)
        {
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = VersaoFirmware.getInstance();
            if (inner.Tentativas == 0)
                inner.Tentativas = 300;

            // Short pause of 100 ms before each attempt.
            System.Threading.Thread.Sleep(100);

            // Progress starts at 5; VersaoFirmware adds to this value.
            inner.ler.progresso = 5;
            inner.worker.ReportProgress(inner.ler.progresso);
            ValidarRetorno(retorno = inner.Comunicacao.ReceberDados(inner.Numero, Utils.INNERCMD_RECEBE_RELOGIO_SEM_SEGUNDO, Utils.SIZE_RECEBE_RELOGIO), inner);
			


            // On success the form shows the validating status, then pauses 400 ms.
            if (retorno)
            {
                inner.FrmProgresso.AtualizarStatus(Utils.validando);
                System.Threading.Thread.Sleep(400);
            }
        }
    }
}
