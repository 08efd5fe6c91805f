/*
 * Base class of the update steps. Each step sets the Inner's current, previous and next state,
 * sends or asks for data, and passes the result to ValidarRetorno. ValidarRetorno spends or resets
 * the retry count in inner.Tentativas and decides whether to retry, carry on or end.
 * getMensagemErro turns the step that failed into the text shown to the user.
 */
using System;
using System.Collections.Generic;
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    public abstract class EstadoInner
    {
        public byte[] buffer;
        public bool retorno;

        public byte cmd { get; set; }

        public abstract void ProcessarComando(Inner inner);

        public void ValidarRetorno(bool retorno, Inner inner)
        {
            // On failure a positive count sends control back to the failed step and counts down; 1
            // becomes -1 rather than 0 so the step's own reset does not refill it. Trace with 2:
            // fail gives 1, fail gives -1, and the next failure disposes the Inner and sets the
            // error message. A count of 0 allows no retry.
            if (!retorno)
            {
                if (inner.Tentativas > 0)
                {
                    inner.EstadoAtual = inner.EstadoAnterior;
                    if (inner.Tentativas != 1)
                        inner.Tentativas = inner.Tentativas - 1;
                    else
                        inner.Tentativas = -1;
                }
                else
                {
                    inner.Dispose();
                    inner.Finalizar = true;
                    inner.HabilitaIgnorarVersao = false;
                    inner.MensagemErro = getMensagemErro(inner.EstadoAnterior.ToString());
                }
                System.Threading.Thread.Sleep(10);
                return;
            }

            // Success clears the count so the next step sets its own budget.
            inner.Tentativas = 0;
            if (inner.EstadoAtual != null)
            {
                // After the ticket check the process goes on only when the file's product line
                // matches the device's; otherwise it ends.
                if (inner.EstadoAnterior is VerificarBilhetes)
                {
                    if (inner.VersaoArquivo.LinhaProduto == inner.VersaoAtual.LinhaProduto)
                    {
                        inner.TempoAguardaComando = DateTime.Now;
                        return;
                    }
                    inner.Dispose();
                    inner.Finalizar = true;
                    return;
                }
                inner.TempoAguardaComando = DateTime.Now;
            }
            else
            {
                inner.Dispose();
                inner.Finalizar = true;
            }
        }

        /// <summary>
        /// Keys come from each step's ToString and the lookup uses the failed step's; a step not in
        /// the map throws KeyNotFoundException.
        /// </summary>
        private string getMensagemErro(string estadoInner)
        {
            Dictionary<string, string> mensagens = new Dictionary<string, string>();
            mensagens.Add(TestarConexao.getInstance().ToString(), Utils.ResolveResString(Utils.falhaConectar));
            mensagens.Add(RequisicaoBiometrica.getInstance().ToString(), Utils.ResolveResString(Utils.falhaRequisitar));
            mensagens.Add(VerificarBilhetes.getInstance().ToString(), Utils.ResolveResString(Utils.erroExisteBilhetes));
            mensagens.Add(VersaoFirmware.getInstance().ToString(), Utils.ResolveResString(Utils.falhaFirmwareAtualizado));
            mensagens.Add(EnviarFirmware.getInstance().ToString(), Utils.ResolveResString(Utils.erroEnviarDados));
            mensagens.Add(EnviarPaginas.getInstance().ToString(), Utils.ResolveResString(Utils.erroEnviarDados));
            mensagens.Add(VerificarPaginasEnviadas.getInstance().ToString(), Utils.ResolveResString(Utils.falhaReceber));
            mensagens.Add(ApagarFirmware.getInstance().ToString(), Utils.ResolveResString(Utils.erroapagar));
            mensagens.Add(AssinaturaFirmware.getInstance().ToString(), Utils.ResolveResString(Utils.falhaEnviandoAssinatura));
            mensagens.Add(QuantidadeUsuariosBio.getInstance().ToString(), Utils.ResolveResString(Utils.erroQuantidadeUsuariosBio));
            mensagens.Add(ModeloBio.getInstance().ToString(), Utils.ResolveResString(Utils.erroPlacaFIMInvalida));
            mensagens.Add(RequisicaoGenerica.getInstance().ToString(), Utils.ResolveResString(Utils.falhaRequisitar));
            mensagens.Add(VerificarFwApagado.getInstance().ToString(), Utils.ResolveResString(Utils.erroapagar));
            mensagens.Add(ReceberFirmware.getInstance().ToString(), Utils.ResolveResString(Utils.falhaReceber));
            return mensagens[estadoInner];
        }
    }
}
