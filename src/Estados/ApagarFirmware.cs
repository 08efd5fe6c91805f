using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// Tells the terminal to erase its firmware; on the ack VerificarFwApagado asks whether it is
    /// done.
    /// </summary>
    class ApagarFirmware : EstadoInner
    {
        private static ApagarFirmware apagar;

        public static ApagarFirmware getInstance()
        {
            if (apagar != null)
                return apagar;

            return new ApagarFirmware();
        }

        public override void ProcessarComando(Inner inner)
        {
            inner.FrmProgresso.AtualizarStatus(Utils.apagando);
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = VerificarFwApagado.getInstance();
            ValidarRetorno(retorno = inner.Comunicacao.EnviarDados(inner.Numero, new byte[0], Utils.INNERCMD_APAGA_FW_NOR), inner);
        }
    }
}
