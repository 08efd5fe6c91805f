/*
 * Asks the device for a one-byte status of whether the firmware was erased, then waits and hands
 * the answer to TratarFWApagado.
 */
using AtualizadorDeFirmware.Entidades;
using Brimeno.Inner.Interface;

namespace AtualizadorDeFirmware.Estados
{
    class VerificarFwApagado:EstadoInner
    {
        private static VerificarFwApagado FwApagado;

        public static VerificarFwApagado getInstance()
        {
            if (FwApagado != null)
                return FwApagado;

            return new VerificarFwApagado();
        }
        public override void ProcessarComando(Inner inner)
        {
            // NumPacote is reset here, so EnviarPaginas would start from packet 0.
            inner.NumPacote = 0;
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = TratarFWApagado.getInstance();
            ValidarRetorno(retorno = inner.Comunicacao.ReceberDados(inner.Numero, Utils.INNERCMD_STATUS_APAGOU_FW_NOR, 1), inner);
        }
    }
}
