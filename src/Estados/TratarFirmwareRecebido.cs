/*
 * Checks each firmware packet read back from the device against the matching slice of the
 * encrypted program memory, advances NumPacote, and chooses the next state. That is
 * RequisicaoGenerica for more packets, AssinaturaFirmware after the last one, or EstadoAnterior
 * when nothing arrived. A mismatch disposes the Inner and throws.
 */
namespace AtualizadorDeFirmware.Estados
{
    using System;
    using AtualizadorDeFirmware.Entidades;
    using System.Linq;

    class TratarFirmwareRecebido : EstadoInner
    {
        private int maxPacote;
        private static TratarFirmwareRecebido FirmwareRecebido;


        public static TratarFirmwareRecebido getInstance()
        {
            if (FirmwareRecebido != null)
                return FirmwareRecebido;
            return new TratarFirmwareRecebido();
        }

        public override void ProcessarComando(Inner inner)
        {
           
            // Products other than sf31 always end at packet index 7.
            maxPacote =inner.VersaoArquivo.LinhaProduto == Produto.sf31
                ? (inner.ler.ArrayProgMemCripto.Count()/45000): 7;

            if (inner.BufferRecebido != null)
            {
                inner.EstadoAtual = RequisicaoGenerica.getInstance();
                // Zero attempts left is reset to the configured receive retry count.
                if (inner.Tentativas == 0)
                    inner.Tentativas = Constantes.TentativasReceberFw;

                if (inner.NumPacote == maxPacote)
                    inner.EstadoAtual = AssinaturaFirmware.getInstance();

                CompararPacotes(inner);
                inner.NumPacote++;
            }
            else
                inner.EstadoAtual = inner.EstadoAnterior;
        }

        private void CompararPacotes(Inner inner)
        {
            int extra = inner.ler.ArrayProgMemCripto.Count() % 45000;
            // For solus, the last packet is fixed at 27016 bytes, so the eight packets 0 to 7
            // cover 7*45000 + 27016 = 342016 bytes.
            if (inner.VersaoArquivo.LinhaProduto == Produto.solus)
                extra = 27016;


            byte[] progMemPacote = new byte[inner.NumPacote == maxPacote ? extra : 45000];
            Array.Copy(inner.ler.ArrayProgMemCripto.ToArray(), inner.NumPacote*45000,
                       progMemPacote, 0, inner.NumPacote == maxPacote ? extra : 45000);

            if(!Utils.ComparaBytes(progMemPacote,inner.BufferRecebido))
            {
                inner.Dispose();
                // "|1" in the message is replaced by the failing packet index.
                throw new ExceptionInterna(Utils.ResolveResString(Utils.dadosDiferente).Replace("|1", (inner.NumPacote).ToString()), true);
            }
            // Progress is reported every fourth packet; the post-increment reports the current
            // value and then raises it, and it stops once 100 is reached.
            if (inner.NumPacote%4 == 0 && inner.ler.progresso < 100)
                inner.worker.ReportProgress((inner.ler.progresso++));
                
        }
    }
}
