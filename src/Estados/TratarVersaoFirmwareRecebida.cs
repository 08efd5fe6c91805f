/*
 * Turns the terminal's version answer into VersaoAtual. It records one pass-or-fail entry, keyed
 * by VersaoFirmware, in RetornosValidacao, then moves on to VerificarBilhetes. Failure text is
 * appended to MensagemErro but not acted on here.
 */
using System.Collections.Generic;
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// Handles the 8-byte version answer: product line, VersaoAlta, VersaoBaixa, biometric flag
    /// and TipoModuloBio. It compares the terminal with the file and goes on to VerificarBilhetes.
    /// </summary>
    class TratarVersaoFirmwareRecebida : EstadoInner
    {
        private static TratarVersaoFirmwareRecebida versaoRecebida;

        public static TratarVersaoFirmwareRecebida getInstance()
        {
            if (versaoRecebida != null)
                return versaoRecebida;

            return new TratarVersaoFirmwareRecebida();
        }

        public override void ProcessarComando(Inner inner)
        {
            if (inner.BufferRecebido != null)
            {
                inner.EstadoAnterior = this;
                inner.VersaoAtual = new Produto();
                // Only bytes 0 to 4 are read; the rest of the 8-byte answer is not used.
                inner.VersaoAtual.LinhaProduto = inner.BufferRecebido[0];
                inner.VersaoAtual.VersaoAlta = inner.BufferRecebido[1];
                inner.VersaoAtual.VersaoBaixa = inner.BufferRecebido[2];
                // Only the value 1 marks the terminal as biometric; any other byte reads as false.
                inner.VersaoAtual.Biometrico = inner.BufferRecebido[3] == 1;
                inner.VersaoAtual.TipoModuloBio = inner.BufferRecebido[4];

                inner.RetornosValidacao.Add(new Dictionary<string, bool>() { { typeof(VersaoFirmware).Name, getResposta(inner) } });
                inner.BufferRecebido = null;
                inner.EstadoAtual = VerificarBilhetes.getInstance();
            }
            else
                inner.EstadoAtual = inner.EstadoAnterior;
        }

        private bool getResposta(Inner inner)
        {
            bool valido = true;
            // A different product line fails whether or not IgnorarVersao is set. The version
            // check below still runs, so both messages can be appended.
            if (inner.VersaoArquivo.LinhaProduto != inner.VersaoAtual.LinhaProduto)
            {
                inner.MensagemErro += Utils.ResolveResString(Utils.falhaEquipamentoDiferente) + "\r\n\n";
                valido = false;
            }

            if (!inner.IgnorarVersao)
            {
                // Major version first, then minor: e.g. 5.03 against 5.10 is lower.
                int comparacao = inner.VersaoArquivo.VersaoAlta != inner.VersaoAtual.VersaoAlta
                    ? inner.VersaoArquivo.VersaoAlta.CompareTo(inner.VersaoAtual.VersaoAlta)
                    : inner.VersaoArquivo.VersaoBaixa.CompareTo(inner.VersaoAtual.VersaoBaixa);
                // Zero or less means the file is not newer than the terminal. A 5.10 file on a
                // 5.10 terminal gives falhaVersaoIgual, and 5.03 on 5.10 gives
                // falhaVersaoInferior.
                if (comparacao <= 0)
                {
                    inner.MensagemErro += Utils.ResolveResString(comparacao == 0 ? Utils.falhaVersaoIgual : Utils.falhaVersaoInferior) + "\r\n\n";
                    // Only a version failure sets HabilitaIgnorarVersao to true; a board with
                    // users turns it back off.
                    inner.HabilitaIgnorarVersao = true;
                    valido = false;
                }
            }
            return valido;
        }
    }
}
