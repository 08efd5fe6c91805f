/*
 * Reads the erase status that VerificarFwApagado asked for and picks the next state. It goes on to
 * sending firmware when byte 0 is 1, and asks for the status again for any other value.
 */
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// Handles the 1-byte erase status: 1 goes on to EnviarFirmware, 0 asks again.
    /// </summary>
    class TratarFWApagado : EstadoInner
    {
        private static TratarFWApagado fwApagado;

        public static TratarFWApagado getInstance()
        {
            if (fwApagado != null)
                return fwApagado;

            return new TratarFWApagado();
        }

        public override void ProcessarComando(Inner inner)
        {
            // A null buffer means no answer was stored yet. Control goes back to EstadoAnterior,
            // which this pass leaves as it found it.
            if (inner.BufferRecebido != null)
            {
                inner.EstadoAnterior = this;
                if (inner.BufferRecebido[0] == 1)
                {
                    inner.FrmProgresso.AtualizarStatus(Utils.apagado);
                    inner.EstadoAtual = EnviarFirmware.getInstance();
                }
                else
                    inner.EstadoAtual = VerificarFwApagado.getInstance();
                // Clearing the buffer stops the same answer from being handled twice.
                inner.BufferRecebido = null;
            }
            else
                inner.EstadoAtual = inner.EstadoAnterior;
        }
    }
}
