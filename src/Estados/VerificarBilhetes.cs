/*
 * Requests the terminal's stored-record count as a 2-byte answer. Control waits in Espera, with
 * TratarQtdBilhetesRecebida set to handle the answer.
 */
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// Asks for the count of records stored in the terminal, 2 bytes, which
    /// TratarQtdBilhetesRecebida handles.
    /// </summary>
    class VerificarBilhetes : EstadoInner
    {
        private static VerificarBilhetes bilhetes;

        public static VerificarBilhetes getInstance()
        {
            if (bilhetes != null)
                return bilhetes;

            return new VerificarBilhetes();
        }

        public override void ProcessarComando(Inner inner)
        {
            // Handlers such as TratarFWApagado return to EstadoAnterior when BufferRecebido is
            // null. Setting it here means such a pass repeats this request.
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = TratarQtdBilhetesRecebida.getInstance();
            ValidarRetorno(retorno = inner.Comunicacao.ReceberDados(inner.Numero, Utils.INNERCMD_RECEBE_QTD_BILHETES_OFF, 2), inner);
        }
    }
}
