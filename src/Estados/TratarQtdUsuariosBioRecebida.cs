/*
 * Decodes the user-count answer. While the board reports BioProcessando, control goes back to
 * QuantidadeUsuariosBio to ask again. Otherwise the count's check is added to RetornosValidacao,
 * and the run stops if any entry so far failed or any error text was gathered.
 */
using System;
using System.Collections.Generic;
using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// Handles the user-count answer: the status in byte 0 (17 bytes) or byte 1 (18 bytes), then
    /// the count as an Int16. Users on the board stop the update; status 0 asks again.
    /// </summary>
    class TratarQtdUsuariosBioRecebida : EstadoInner
    {
        private static TratarQtdUsuariosBioRecebida usuariosRecebidos;

        public static TratarQtdUsuariosBioRecebida getInstance()
        {
            if (usuariosRecebidos != null)
                return usuariosRecebidos;

            return new TratarQtdUsuariosBioRecebida();
        }

        public override void ProcessarComando(Inner inner)
        {
            if (inner.BufferRecebido != null)
            {
                inner.EstadoAnterior = this;
                // A 17-byte answer starts at byte 0 and any other length at byte 1. For 18 bytes,
                // the status is byte 1 and the count is bytes 2 and 3.
                int inicio = inner.BufferRecebido.Length == 17 ? 0 : 1;

                if (inner.BufferRecebido[inicio] == Constantes.BioProcessando)
                    inner.EstadoAtual = QuantidadeUsuariosBio.getInstance();
                else
                {
                    inner.EstadoAtual = PrepararDados.getInstance();
                    inner.RetornosValidacao.Add(getResposta(BitConverter.ToInt16(inner.BufferRecebido, inicio + 1), inner));
                    // This test covers every entry added so far, including the version check. A
                    // wrong product line or an older version therefore also stops the run here.
                    if (inner.RetornosValidacao.Exists(a => a.ContainsValue(false)) || inner.MensagemErro != "")
                    {
                        inner.Dispose();
                        throw new ExceptionInterna(inner.MensagemErro, false);
                    }
                    else
                        inner.FrmProgresso.AtualizarStatus(Utils.iniciandoEnvio);
                }
                inner.BufferRecebido = null;
            }
            else
                inner.EstadoAtual = inner.EstadoAnterior;
        }

        private Dictionary<string, bool> getResposta(int usuarios, Inner inner)
        {
            // Only a positive count is an error; zero or a negative value passes. An error also
            // clears HabilitaIgnorarVersao, so the ignore-version option is not offered for this
            // failure.
            if (usuarios > 0)
            {
                inner.MensagemErro += Utils.ResolveResString(Utils.erroUsuariosNaPlacaFim) + "\r\n\n";
                inner.HabilitaIgnorarVersao = false;
            }
            return new Dictionary<string, bool>() { { typeof(QuantidadeUsuariosBio).Name, usuarios <= 0 } };
        }
    }
}
