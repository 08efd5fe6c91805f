/*
 * Singleton state that, once a reply buffer has arrived, resets the packet count and moves the
 * Inner to ApagarFirmware, recording itself as the previous state; with no reply it falls back to
 * EstadoAnterior.
 */
using AtualizadorDeFirmware.Entidades;
using AtualizadorDeFirmware.Estados;
using AtualizadorDeFirmware.Comunicacao;

class TratarPaginasEnviadas : EstadoInner
{
    private static TratarPaginasEnviadas PgEnviadas;

    public static TratarPaginasEnviadas getInstance()
    {
        if (PgEnviadas != null) { return PgEnviadas; }
        else { return PgEnviadas = new TratarPaginasEnviadas(); }
    }

    public override void ProcessarComando(Inner inner)
    {
        if (inner.BufferRecebido != null)
        {
            inner.EstadoAnterior = this;
            inner.NumPacote = 0;
            inner.Tentativas = -50;
            inner.EstadoAtual = ApagarFirmware.getInstance();
            // The buffer is cleared once consumed, so a later run of this state with no new reply
            // takes the else branch.
            inner.BufferRecebido = null;
        }
        else
        {
            inner.EstadoAtual = inner.EstadoAnterior;
        }
    }
}
