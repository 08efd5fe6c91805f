/*
 * Sends the encrypted program memory to the device, one packet per call. Each packet is a
 * packet-number byte followed by up to 45000 payload bytes, with adjacent payload bytes swapped.
 * Every call parks the Inner in Espera, with this state as the next one, so Espera returns here.
 * After the final packet, RequisicaoGenerica becomes the next state.
 */
using System;
using System.Linq;
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    class EnviarFirmware : EstadoInner
    {
        /// <summary>
        /// Only set while a packet is built, so on a resend it keeps the value from the previous
        /// build.
        /// </summary>
        private int maxPacotes;
        private static EnviarFirmware firmware;

        public static EnviarFirmware getInstance()
        {
            if (firmware != null) return firmware; return new EnviarFirmware();
        }

        public override void ProcessarComando(Inner inner)
        {
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = inner.EstadoAnterior;
            if (inner.Tentativas == 0) inner.Tentativas = Constantes.TentativasEnviar;
            // A new packet is built only after a successful send or on the first attempt;
            // otherwise the previous buffer is sent again.
            if (retorno == true || inner.Tentativas == Constantes.TentativasEnviar)
            {
                // One header byte for the packet number plus 45000 payload bytes; the builders
                // copy from offset 1 and Resize keeps byte 0.
                buffer = new Byte[45000 + 0x01];
                buffer.SetValue((byte)inner.NumPacote, 0x00);
                if (inner.VersaoArquivo.LinhaProduto == Constantes.LinhaInnerAcesso2)
                {
                    buffer = getPacoteInnerAcesso2(inner);
                }
                else
                {
                    buffer = getPacoteInnerAcesso1(inner);
                }
                // Byte 0 stays in place; pairs (1,2), (3,4) and so on are swapped.
                InverterBuffer(buffer);
            }
            // When the last packet goes out, the next state becomes RequisicaoGenerica and, once
            // it was sent, the packet counter restarts at 0.
            if (inner.NumPacote >= maxPacotes)
            {
                inner.ProximoEstado = RequisicaoGenerica.getInstance();
                if (inner.ler.progresso < 100)
                    inner.worker.ReportProgress(inner.ler.progresso += 0x05);
                inner.FrmProgresso.AtualizarStatus(Utils.ValidandoFirmwareEnviado);
            }
            // retorno is stored here, so the next call can decide whether to rebuild the packet.
            ValidarRetorno(retorno = inner.Comunicacao.EnviarDados(inner.Numero, buffer, Utils.INNERCMD_ENVIA_FW), inner);
            // After a successful send that is not the last packet, the counter advances and the
            // thread pauses for one second. After the last packet it resets to 0.
            if (retorno == true && inner.ProximoEstado == inner.EstadoAnterior)
            {
                inner.NumPacote += 1;
                System.Threading.Thread.CurrentThread.Join(1000);
            }
            else if (retorno == true)
                inner.NumPacote = 0;
            if(inner.ler.progresso < 100)
                inner.worker.ReportProgress(inner.ler.progresso++);
        }

        private byte[] getPacoteInnerAcesso2(Inner inner)
        {
            // Example: 100000 bytes gives maxPacotes 2 and a remainder of 10000. Packets 0 and 1
            // are full, and packet 2 carries 10000 bytes in a 10001-byte buffer. An exact multiple
            // leaves a last packet with only the header.
            maxPacotes = inner.ler.ArrayProgMemCripto.Count() / 45000;
            int restoPacote = inner.ler.ArrayProgMemCripto.Count() % 45000;
            if (inner.NumPacote == maxPacotes)
            {
                Array.Resize(ref buffer, restoPacote + 1);
                Array.Copy(inner.ler.ArrayProgMemCripto.ToArray(), inner.NumPacote * 45000, buffer, 1, restoPacote);
            }
            else
            {
                Array.Copy(inner.ler.ArrayProgMemCripto.ToArray(), inner.NumPacote * 45000, buffer, 1, 45000);
            }
            return buffer;
        }

        private byte[] getPacoteInnerAcesso1(Inner inner)
        {
            // Fixed at 8 packets. Packets 0 to 6 carry 45000 bytes each, and packet 7 carries
            // 27016 bytes from offset 315000. The source must therefore hold at least 342016
            // bytes.
            maxPacotes = 7;
            if (inner.NumPacote == 7)
            {
                Array.Resize(ref buffer, 27017);
                Array.Copy(inner.ler.ArrayProgMemCripto, inner.NumPacote * 45000, buffer, 1, 27016);
            }
            else
            {
                Array.Copy(inner.ler.ArrayProgMemCripto, inner.NumPacote * 45000, buffer, 1, 45000);
            }
            return buffer;
        }

        /// <summary>
        /// Swaps in place. With an odd payload length, as in a 4-byte buffer, the final byte stays
        /// unswapped.
        /// </summary>
        private void InverterBuffer(byte[] buffer)
        {
            byte Troca = 0x00;
            for (int count = 2; count < buffer.Length; count += 2)
            {
                Troca = (byte)buffer.GetValue(count - 1);
                buffer.SetValue((byte)buffer.GetValue(count), count - 1);
                buffer.SetValue(Troca, count);
            }
        }
    }
}
