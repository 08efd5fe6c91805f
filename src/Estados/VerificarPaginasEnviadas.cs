/*
 * Requests the 1-byte pages status after the last page is sent. Control waits in Espera, with
 * TratarPaginasEnviadas set to read the status.
 */
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// After the last page, asks for the 1-byte pages status, which TratarPaginasEnviadas handles.
    /// </summary>
    class VerificarPaginasEnviadas : EstadoInner
    {
        private static VerificarPaginasEnviadas paginasEnviadas;

        public static VerificarPaginasEnviadas getInstance()
        {
            if (paginasEnviadas != null)
                return paginasEnviadas;

            return new VerificarPaginasEnviadas();
        }

        public override void ProcessarComando(Inner inner)
        {
            // EstadoAnterior points here before the wait, so a pass that finds no answer comes
            // back and asks again.
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = TratarPaginasEnviadas.getInstance();
            ValidarRetorno(retorno = inner.Comunicacao.ReceberDados(inner.Numero, Utils.INNERCMD_STATUS_PG, 1), inner);
        }
    }
}
