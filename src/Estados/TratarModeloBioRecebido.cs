/*
 * Handles the biometric module reply: it identifies the FIM board model and records whether that
 * board may receive the chosen firmware. Then it moves on to RequisicaoBiometrica, PrepararDados
 * or ModeloBio. Results build up in inner.RetornosValidacao and error text in inner.MensagemErro.
 * A reply of unknown layout is looked up in one of two code tables, picked by buffer length and
 * loaded once per instance.
 */
namespace AtualizadorDeFirmware.Estados
{
    using AtualizadorDeFirmware.Entidades;
    using AtualizadorDeFirmware.ModeloBio;
    using System;
    using System.Collections.Generic;
    using System.Text;

    class TratarModeloBioRecebido : EstadoInner
    {
        private byte cmd;
        private static TratarModeloBioRecebido modeloBioRecebido;
        private IDictionary<String, ModeloAbstract> placaFIM = null;

        public static TratarModeloBioRecebido getInstance()
        {
            if (modeloBioRecebido != null)
                return modeloBioRecebido;
            return new TratarModeloBioRecebido();
        }
        public override void ProcessarComando(Inner inner)
        {
            if (inner.BufferRecebido != null)
            {
                inner.EstadoAnterior = this;
                // When one of the installed or file major versions is 4 and the other is above 4,
                // the user count is requested before the update continues.
                if ((4 == inner.VersaoAtual.VersaoAlta && inner.VersaoArquivo.VersaoAlta > 4) || (4 == inner.VersaoArquivo.VersaoAlta && inner.VersaoAtual.VersaoAlta>4))
                {
                    inner.RequisicaoBio = Constantes.QuantidadeUsuarios;
                    inner.EstadoAtual = RequisicaoBiometrica.getInstance();
                }
                else
                {
                    inner.EstadoAtual = PrepararDados.getInstance();
                    // This check covers results stored by earlier passes only, because the current
                    // reply is validated and added below.
                    if (inner.RetornosValidacao.Exists(a => a.ContainsValue(false)) || inner.MensagemErro != "")
                    {
                        inner.Dispose();
                        throw new ExceptionInterna(inner.MensagemErro, false);
                    }
                    else
                        inner.FrmProgresso.AtualizarStatus(Utils.iniciandoEnvio);
                }
                
                // getResposta may still overwrite EstadoAtual (with ModeloBio while the module is
                // busy) or throw for a board that is not accepted. The buffer is cleared so the
                // same reply is not processed twice.
                inner.RetornosValidacao.Add(getResposta(inner));
                inner.BufferRecebido = null;
            }
            else
                inner.EstadoAtual = inner.EstadoAnterior;
        }


        /// <summary>
        /// A 17-byte reply carries the status in byte 0 and the board code as a decimal byte in
        /// byte 1, for example 80. Any other length carries the status in byte 1 and a
        /// four-character ASCII code from byte 2, for example "5060". A code absent from the table
        /// makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string,bool> getResposta(Inner inner)
        {
            ModeloAbstract modeloFim = new FIMDesconhecido();

            Int32 valor = inner.BufferRecebido.Length == 17? Convert.ToInt32(inner.BufferRecebido.GetValue(0)) : Convert.ToInt32(inner.BufferRecebido.GetValue(1));

            if (valor == Constantes.SucessoComandoBio)
            {
                modeloFim = PlacasFim(inner)[inner.BufferRecebido.Length == 17 ? inner.BufferRecebido.GetValue(1).ToString() : Encoding.ASCII.GetString(inner.BufferRecebido, 2, 4)];
            }
            else
                if (valor == Constantes.BioProcessando)
                {
                    inner.EstadoAtual = ModeloBio.getInstance();
                    return new Dictionary<string, bool>() { { typeof(ModeloBio).Name, true } };
                }
                else
                    modeloFim = new FIMDesconhecido();

            return getRespostaModeloFimRec(inner, modeloFim);
        }

        /// <summary>
        /// Only boards whose Modelo() is "5060", "5360 Light", "6060" or "SM25" pass. SM25 also
        /// needs a file major version of at least 6; otherwise the error is recorded and Finalizar
        /// is set without throwing. Any other model adds its error text and throws at once, so its
        /// dictionary is never returned. Both failures disable ignoring the version check, and
        /// every result is keyed by the ModeloBio type name.
        /// </summary>
        private Dictionary<string,bool> getRespostaModeloFimRec(Inner inner, ModeloAbstract modeloFim)
        {
            Dictionary<string, bool> validado = new Dictionary<string, bool>();
            if (modeloFim.Modelo().Equals("5060") || modeloFim.Modelo().Equals("5360 Light") || modeloFim.Modelo().Equals("6060") || modeloFim.Modelo().Equals("SM25"))
            {
                if (modeloFim.Modelo().Equals("SM25") && inner.VersaoArquivo.VersaoAlta < 6)
                {
                    // "|1" becomes "LC" and "|2" becomes the file version as major.minor, for
                    // example "5.2".
                    inner.MensagemErro += Utils.ResolveResString(Utils.ErroVersaoFWInvalido).Replace("|1","LC") + Utils.ResolveResString(Utils.ErroVersaoFWInvalidoCont).Replace("|2", inner.VersaoArquivo.VersaoAlta.ToString() + "." + inner.VersaoArquivo.VersaoBaixa.ToString()) + "\r\n\n";
                    inner.HabilitaIgnorarVersao = false;
                    inner.Finalizar = true;
                    validado.Add(typeof(ModeloBio).Name, false);
                }
                else
                    validado.Add(typeof(ModeloBio).Name, true);
            }
            else 
            {
                inner.MensagemErro += Utils.ResolveResString(Utils.erroPlacaFIMInvalida).Replace("|1", modeloFim.Modelo()) + "\r\n\n";
                inner.HabilitaIgnorarVersao = false;
                validado.Add(typeof(ModeloBio).Name, false);
                throw new ExceptionInterna(inner.MensagemErro, false);
            }

            return validado;
            
        }

        /// <summary>
        /// The table is built only on the first call for this instance, and its layout follows that
        /// reply's length; later replies reuse it whatever their length.
        /// </summary>
        private IDictionary<string, ModeloAbstract> PlacasFim(Inner inner)
        {
            if (placaFIM == null)
            {
                if (inner.BufferRecebido.Length == 17)
                    CarregarPlacasAntigo();
                else
                    CarregarPlacasNovo();
            }

            return placaFIM;
        }

        /// <summary>
        /// Keys are the decimal byte values carried by 17-byte replies.
        /// </summary>
        private void  CarregarPlacasAntigo()
        {
            placaFIM = new Dictionary<string, ModeloAbstract>();
            placaFIM.Add("0",new FIMDesconhecido());
            placaFIM.Add("1",new FIM10());
            placaFIM.Add("2", new FIM2());
            placaFIM.Add("4", new FIM4());
            placaFIM.Add("48", new FIM3030());
            placaFIM.Add("51", new FIM2030());
            placaFIM.Add("52", new FIM2040());
            placaFIM.Add("64", new FIM3040());
            placaFIM.Add("80", new FIM5060());
            placaFIM.Add("82", new FIM5260());
            placaFIM.Add("83", new FIM5360());
            placaFIM.Add("96", new FIM6060());
            placaFIM.Add("255", new FIMDesconhecido());
        }

        /// <summary>
        /// Keys are the ASCII codes read from longer replies; only this table has an entry for
        /// SM25.
        /// </summary>
        private void CarregarPlacasNovo()
        {
            placaFIM = new Dictionary<string, ModeloAbstract>();
            placaFIM.Add("0", new FIMDesconhecido());
            placaFIM.Add("10", new FIM10());
            placaFIM.Add("2", new FIM2());
            placaFIM.Add("4", new FIM4());
            placaFIM.Add("3030", new FIM3030());
            placaFIM.Add("2030", new FIM2030());
            placaFIM.Add("2040", new FIM2040());
            placaFIM.Add("3040", new FIM3040());
            placaFIM.Add("5060", new FIM5060());
            placaFIM.Add("5260", new FIM5260());
            placaFIM.Add("5360", new FIM5360());
            placaFIM.Add("6060", new FIM6060());
            placaFIM.Add("255", new FIMDesconhecido());
            placaFIM.Add("SM25", new LCSM25());
        }
    }
}
