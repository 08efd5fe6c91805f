/*
 * Asks the terminal to send back one packet, named by the first byte of a generic command. Control
 * then waits in Espera, and ReceberFirmware is the state set to read the answer.
 */
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// Names the packet to read back (byte 0 = NumPacote); on the ack ReceberFirmware reads it.
    /// </summary>
    class RequisicaoGenerica : EstadoInner
    {
        private static RequisicaoGenerica generica;

        public static RequisicaoGenerica getInstance()
        {
            if (generica != null)
                return generica;

            return new RequisicaoGenerica();
        }

        public override void ProcessarComando(Inner inner)
        {
            // Only a zero count is refilled, so a repeated pass keeps the retries it has left.
            if (inner.Tentativas == 0)
                inner.Tentativas = Constantes.TentativasReqGenerica;

            buffer = new byte[Utils.SIZE_GENERICO];
            // The cast keeps only the low 8 bits: a NumPacote of 260 goes out as 4.
            buffer[0] = (byte)inner.NumPacote;
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = ReceberFirmware.getInstance();
            ValidarRetorno(retorno = inner.Comunicacao.EnviarDados(inner.Numero, buffer, Utils.INNERCMD_ENVIA_GENERICO), inner);
        }
    }
}
