/*
 * Sends a biometric request chosen by inner.RequisicaoBio, then waits and goes on to ModeloBio or
 * QuantidadeUsuariosBio. The command byte depends on the device's VersaoAlta, and the buffer
 * layout depends on both that command and the biometric module type.
 */
using System.Collections.Generic;
using AtualizadorDeFirmware.Entidades;
using Brimeno.Inner.Interface;

namespace AtualizadorDeFirmware.Estados
{
    class RequisicaoBiometrica:EstadoInner
    {
        private static RequisicaoBiometrica requisicao;

        public static RequisicaoBiometrica getInstance()
        {
            if (requisicao != null)
                return requisicao;

            return new RequisicaoBiometrica();
        }

        public override void ProcessarComando(Inner inner)
        {
            // Command and buffer are built before the states are set; getProximoEstadoBio also
            // sets the retry budget of this step.
            cmd = getComandoRequisicao(inner.VersaoAtual.VersaoAlta);
            getBuffer(inner, cmd);
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = getProximoEstadoBio(inner);
            inner.EstadoAnterior = this;
            ValidarRetorno(retorno = inner.Comunicacao.EnviarDados(inner.Numero, buffer, cmd), inner);
        }

        private EstadoInner getProximoEstadoBio(Inner inner)
        {
            // Each request kind keeps its own retry budget, set only when no count is running.
            if (inner.RequisicaoBio == Constantes.ModeloBio)
            {
                if (inner.Tentativas == 0)
                    inner.Tentativas = Constantes.TentativasConModelo;

                return ModeloBio.getInstance();
            }
            else
            {
                if (inner.Tentativas == 0)
                    inner.Tentativas = Constantes.TentativasQuantidadeBio;
                return QuantidadeUsuariosBio.getInstance();
            }
        }
        
        private void getBuffer(Inner inner, byte cmd)
        {
            // Only RequisicaoBio values 1 and 3 are mapped; any other makes the lookup below throw
            // KeyNotFoundException.
            Dictionary<int, byte> dicComandos = new Dictionary<int, byte>();
            dicComandos.Add(1, 0x01);
            dicComandos.Add(3, 0x03);
            
            // Nitgen module with the older command: 17 bytes, request code at index 0. Nitgen with
            // the newer command: 18 bytes, 0 then the code. Any other module: 18 bytes, 1 then the
            // code.
            if (inner.VersaoAtual.TipoModuloBio == Constantes.TipoModuloBioNitgen)
            {
                if (cmd == Utils.INNERCMD_ENVIA_SOLICITACAO_BIO)
                    buffer = new byte[17];
                else
                {
                    buffer = new byte[18];
                    buffer.SetValue((byte)0, 0);
                }
            }
            else
            {
                buffer = new byte[18];
                buffer.SetValue((byte)1, 0);
            }

            if (buffer.Length == 17)
                buffer.SetValue(dicComandos[inner.RequisicaoBio], 0);
            else
                buffer.SetValue(dicComandos[inner.RequisicaoBio], 1);

        }
        
        private byte getComandoRequisicao(int versao)
        {
            if (versao >= 6)
                return Utils.INNERCMD_ENVIA_SOLICITACAO_BIO_NOVO;
            else
                return Utils.INNERCMD_ENVIA_SOLICITACAO_BIO;
        }
    }
}
