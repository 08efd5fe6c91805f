/*
 * Asks the device for its 8-byte firmware version and goes on to TratarVersaoFirmwareRecebida;
 * progress rises by 5, for example from 5 to 10.
 */
using AtualizadorDeFirmware.Entidades;
using Brimeno.Inner.Interface;

namespace AtualizadorDeFirmware.Estados
{
    class VersaoFirmware:EstadoInner
    {
        private static VersaoFirmware firmware;

        public static VersaoFirmware getInstance()
        {
            if (firmware != null)
                return firmware;

            return new VersaoFirmware();
        }
        
        public override void ProcessarComando(Inner inner)
        {
            inner.worker.ReportProgress(inner.ler.progresso += 5);
			
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = TratarVersaoFirmwareRecebida.getInstance();
            // No retry budget is set here, so with Tentativas at 0 the first failed receive ends
            // the process.
            ValidarRetorno(retorno = inner.Comunicacao.ReceberDados(inner.Numero, Utils.INNERCMD_RECEBE_FIRMWARE,8), inner);
            
        }
    }
}
