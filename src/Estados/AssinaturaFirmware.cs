/*
 * Sends the signature packet that ends the update. MontarBufferSementes writes two fixed header
 * bytes, then the first two bytes BitConverter gives for inner.ler.chkSum. After those come byte
 * pairs that are filler, except the pair at PosicaoInicialDaSemente, which is copied from
 * ArraySementes. ProcessarComando reports 100%, and tells the form the firmware is updated only
 * when the send succeeds.
 */
using System;
using System.Text;
using AtualizadorDeFirmware.Entidades;
using Brimeno.Inner.Interface;

namespace AtualizadorDeFirmware.Estados
{
    class AssinaturaFirmware:EstadoInner
    {
        private static AssinaturaFirmware assinatura;

        public static AssinaturaFirmware getInstance()
        {
            if (assinatura != null)
                return assinatura;

            return assinatura = new AssinaturaFirmware();
        }
        
        public override void ProcessarComando(Inner inner)
        {
           
            if (inner.Tentativas == 0)
                inner.Tentativas = 1000;
            
            MontarBufferSementes(inner);
            // Set before the send so a failure in ValidarRetorno comes back here through
            // EstadoAnterior; a null next state and Finalizar true make this the last step.
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = null;
            inner.Finalizar = true;
            inner.worker.ReportProgress(100);
            ValidarRetorno(retorno = inner.Comunicacao.EnviarDados(inner.Numero, buffer, Utils.INNERCMD_ENVIA_ASSINATURA_FW), inner);
            if (retorno)
                inner.FrmProgresso.FirmwareAtualizado();

        }

        public void MontarBufferSementes(Inner inner)
        {
            buffer = new byte[inner.ArraySementes.Length + 4];
            
            buffer[0] = 0x3C;
            buffer[1] = 0xA5;
            byte[] valor = System.BitConverter.GetBytes(inner.ler.chkSum);
            Array.Copy(valor, 0, buffer, 2, 2);
            
            // Writes indices 4 to 131, so ArraySementes needs at least 128 entries; with
            // PosicaoInicialDaSemente 10, c = 14 copies ArraySementes[10] and [11] into buffer[14]
            // and [15].
            for (int c = 4; c < 132; c+=2)
            {
                Random rnd = new Random(1);
                Convert.ToByte(rnd.Next(255));
                if (inner.ler.PosicaoInicialDaSemente != (c-4))                        
                {
                    buffer[c] = Convert.ToByte(rnd.Next(255));
                    buffer[c + 1] = Convert.ToByte(rnd.Next(255));
                }
                else
                {
                    buffer[c] = (byte)inner.ArraySementes.GetValue(c - 4);
                    buffer[c + 1] = (byte)inner.ArraySementes.GetValue((c + 1) - 4);
                }                                    
            }

        }
    }
}
