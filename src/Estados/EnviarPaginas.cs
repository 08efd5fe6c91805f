/*
 * Sends the page image inner.ler.ArrayPaginas in packets of up to 45000 bytes, each preceded by a
 * byte holding the packet number. Each call sends the packet at NumPacote and leaves ProximoEstado
 * pointing back here, so after Espera the next packet follows. The last packet switches the next
 * state to VerificarPaginasEnviadas.
 */
using System;
using System.Linq;
using AtualizadorDeFirmware.Entidades;
using Brimeno.Inner.Interface;

namespace AtualizadorDeFirmware.Estados
{
    public class EnviarPaginas:EstadoInner
    {
        private static EnviarPaginas paginas;

        public static EnviarPaginas getInstance()
        {
            if (paginas != null)
                return paginas;

            return new EnviarPaginas();
        }

        public override void ProcessarComando(Inner inner)
        {
            
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            if (inner.Tentativas == 0) inner.Tentativas = Constantes.TentativasEnviar;
            inner.ProximoEstado = inner.EstadoAnterior;

            buffer = new byte[45001];
            // Byte 0 is the packet number, keeping only its low 8 bits; getPacote fills from byte
            // 1 on.
            buffer.SetValue((byte)inner.NumPacote, 0);
            buffer = getPacote(inner);
            
            System.Threading.Thread.CurrentThread.Join(1000);

            ValidarRetorno(retorno = inner.Comunicacao.EnviarDados(inner.Numero, buffer, Utils.INNERCMD_ENVIA_PG), inner);

            // No increment after the last packet, since getPacote has moved ProximoEstado on.
            if (retorno && inner.ProximoEstado == inner.EstadoAnterior)
                inner.NumPacote += 1;

            // Progress rises by 1 every second page sent.
            if (retorno && (inner.NumPacote % 2) == 0)
                inner.worker.ReportProgress(inner.ler.progresso++);
        }

        private byte[] getPacote(Inner inner)
        {
            if (inner.NumPacote == inner.ler.pacoteMaximo - 1)
            {
                inner.ProximoEstado = VerificarPaginasEnviadas.getInstance();

                // Last packet size: 100000 bytes gives 100000 % 45000 = 10000; an exact multiple
                // such as 90000 gives 0, so a full 45000 is used.
                int qtdBytes = (inner.ler.ArrayPaginas.Length % 45000) == 0 ? 45000 : (inner.ler.ArrayPaginas.Length % 45000);
                Array.Resize(ref buffer, qtdBytes + 1);
                Array.Copy(inner.ler.ArrayPaginas, inner.NumPacote * 45000, buffer, 1, qtdBytes);
            }
            else
                Array.Copy(inner.ler.ArrayPaginas, inner.NumPacote * 45000, buffer, 1, 45000);
            return buffer;
        }
    }
}
