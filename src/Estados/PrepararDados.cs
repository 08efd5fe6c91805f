/*
 * Builds the encrypted program memory for the device's product line when it has not been prepared
 * yet. It then resets the send counters and picks the next state: EnviarPaginas when there are
 * several pages, otherwise ApagarFirmware. Build failures end the update by marking Finalizar,
 * disposing the Inner and throwing ExceptionInterna.
 */
using System;
using AtualizadorDeFirmware.Comunicacao;
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    class PrepararDados : EstadoInner
    {
        private static PrepararDados dados;

        public static PrepararDados getInstance()
        {
            if (dados != null) return dados; return new PrepararDados();
        }

        public override void ProcessarComando(Inner inner)
        {            
            // If the first byte is 0xFF the array is built; any other value skips the build.
            if (inner.ler.ArrayProgMemCripto[0x00] == 0xFF)
            {
                if (inner.VersaoArquivo.LinhaProduto == Constantes.LinhaInnerAcesso1)
                {
                    ValidarRetorno(retorno = MontarArrayAcesso1(inner), inner);
                }
                else
                {
                    ValidarRetorno(retorno = MontarArrayAcesso2(inner), inner);
                }
                if (retorno) inner.ler.progresso = 50;                
            }            
            inner.EstadoAnterior = this;
            // These values make EnviarFirmware build packet 0 on its first call, through its
            // Tentativas == TentativasEnviar test.
            inner.Tentativas = Constantes.TentativasEnviar;
            inner.NumPacote = 0;
            // A null or single-entry page array goes straight to ApagarFirmware.
            if (inner.ler.ArrayPaginas != null && inner.ler.ArrayPaginas.Length > 1)
            {
                inner.EstadoAtual = EnviarPaginas.getInstance();
                inner.FrmProgresso.AtualizarStatus(53);
            }
            else
            {
                inner.EstadoAtual = ApagarFirmware.getInstance();
            }
        }

        /// <summary>
        /// Sizes pagFinal to LstDescripto, fills it, encrypts it with the worker, builds
        /// ArrayPaginas and copies the seeds into the Inner.
        /// </summary>
        public Boolean MontarArrayAcesso2(Inner inner)
        {
            try
            {
                string[] pagFinal = new string[1];
                int base_offset = 0;
                pagFinal = new string[inner.ler.LstDescripto.Count];

                inner.ler.CriarProgMemHexAcesso2(ref pagFinal);
                inner.ler.CriptografarProgMemAcesso2(inner.worker, ref pagFinal, base_offset);

                inner.ler.CriarArrayPaginas();
                inner.ArraySementes = inner.ler.BufferSementes;
                return true;
            }
            catch (Exception ex)
            {
                // Never returns false; failures close the port through Dispose and propagate as
                // ExceptionInterna.
                inner.Finalizar = true;
                inner.Dispose();
                throw new ExceptionInterna(ex.Message, true);
            }
        }

        /// <summary>
        /// Unlike Acesso2, this calls iniciarArrayAcesso1 first and never builds ArrayPaginas.
        /// </summary>
        public Boolean MontarArrayAcesso1(Inner inner)
        {
            try
            {
                string[] pagFinal = new string[1];
                int base_offset = 0;
                inner.ler.iniciarArrayAcesso1();
                pagFinal = new string[inner.ler.LstDescripto.Count];

                inner.ler.CriarProgMemHexAcesso1(ref pagFinal);
                inner.ler.CriptografarProgMemAcesso1(inner.worker, ref pagFinal, base_offset);
                inner.ArraySementes = inner.ler.BufferSementes;
                return true;
            }
            catch (Exception ex)
            {
                inner.Finalizar = true;
                inner.Dispose();
                throw new ExceptionInterna(ex.Message, true);
            }
        }
    }
}
