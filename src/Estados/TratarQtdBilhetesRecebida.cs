/*
 * Checks the ticket count the device sent back. The count passes when it is zero or less, or when
 * the device is of line LinhaInnerAcesso2; otherwise an error is added to MensagemErro. Biometric
 * devices then go on to a model request. Other devices go to PrepararDados, where any failed check
 * or any error text stops the process.
 */
using System;
using System.Collections.Generic;
using AtualizadorDeFirmware.Entidades;
using Brimeno.Inner.Interface;

namespace AtualizadorDeFirmware.Estados
{
    class TratarQtdBilhetesRecebida:EstadoInner
    {
        private static TratarQtdBilhetesRecebida QtdBilhetes;

        public static TratarQtdBilhetesRecebida getInstance()
        {
            if (QtdBilhetes != null)
                return QtdBilhetes;

            return new TratarQtdBilhetesRecebida();
        }

        public override void ProcessarComando(Inner inner)
        {
            // No data yet: return to the previous step to ask again.
            if (inner.BufferRecebido != null)
            {
                inner.RequisicaoBio = Constantes.ModeloBio;
                inner.EstadoAnterior = this;
                inner.EstadoAtual = RequisicaoBiometrica.getInstance();

                if (!inner.VersaoAtual.Biometrico)
                    inner.EstadoAtual = PrepararDados.getInstance();

                inner.RetornosValidacao.Add(getResposta(inner));

                // Cleared so a later visit doesn't read the same count twice.
                inner.BufferRecebido = null;
                if (inner.EstadoAtual is PrepararDados)
                {
                    // RetornosValidacao holds one dictionary per check; one false value anywhere
                    // ends with ExceptionInterna carrying the collected message.
                    if (inner.RetornosValidacao.Exists(a => a.ContainsValue(false)) || inner.MensagemErro != "")
                    {
                        inner.Dispose();
                        throw new ExceptionInterna(inner.MensagemErro, false);
                    }
                    else
                        inner.FrmProgresso.AtualizarStatus(Utils.iniciandoEnvio);
                }
            }
            else
                inner.EstadoAtual = inner.EstadoAnterior;
        }

        private Dictionary<string, bool> getResposta(Inner inner)
        {
            Dictionary<string, bool> Resultado = new Dictionary<string, bool>();

            // Count is the first two bytes as a signed 16-bit number, in the machine's byte order.
            int qtdBilhetes = BitConverter.ToInt16(inner.BufferRecebido, 0);

            if (qtdBilhetes <= 0 || inner.VersaoAtual.LinhaProduto == Constantes.LinhaInnerAcesso2)
            {
                Resultado.Add(typeof(VerificarBilhetes).Name, true);
                retorno = true;
            }
            else
            {
                inner.MensagemErro += Utils.ResolveResString(Utils.erroExisteBilhetes) + "\r\n\n";
                inner.HabilitaIgnorarVersao = false;
                Resultado.Add(typeof(VersaoFirmware).Name, false);
            }
            return Resultado;
        }

    }
}
