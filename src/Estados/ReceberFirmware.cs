/*
 * Requests the next firmware packet back from the device, sized 45000 bytes or the final
 * remainder, and parks the machine in Espera with TratarFirmwareRecebido queued next.
 */
namespace AtualizadorDeFirmware.Estados
{
    using AtualizadorDeFirmware.Entidades;
    using System;
    using System.Linq;
    using System.Threading;

    class ReceberFirmware : EstadoInner
    {
        private static ReceberFirmware RecFirmware;


        public static ReceberFirmware getInstance()
        {
            if (RecFirmware != null)
                return RecFirmware;
            return new ReceberFirmware();
        }

        public override void ProcessarComando(Inner inner)
        {
            // For example, 100000 bytes give maxPacote 2 and extra 10000: packets 0 and 1 ask for
            // 45000 bytes, and packet 2 asks for 10000.
            int maxPacote = inner.ler.ArrayProgMemCripto.Count()/45000;
            int extra = inner.ler.ArrayProgMemCripto.Count()%45000;

            // States are set before the request so that ValidarRetorno sees this as the state to
            // return to; Join(500) on the current thread blocks it for half a second before the
            // request is sent.
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = TratarFirmwareRecebido.getInstance();
            Thread.CurrentThread.Join(500);
            ValidarRetorno(inner.Comunicacao.ReceberDados(inner.Numero, Utils.INNERCMD_RECEBE_GENERICO, inner.NumPacote == maxPacote ? extra : 45000), inner);
        }

    }
}
