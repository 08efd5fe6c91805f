using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// Reads the answer to the biometric request that RequisicaoBiometrica sent: command 220, or
    /// 240 from VersaoAlta 6, with as many bytes as the request had (17 for the old command with
    /// TipoModuloBio 0, else 18). TratarModeloBioRecebido handles it.
    /// </summary>
    class ModeloBio : EstadoInner
    {
        private static ModeloBio modelo;

        public static ModeloBio getInstance()
        {
            if (modelo != null)
                return modelo;

            return new ModeloBio();
        }

        public override void ProcessarComando(Inner inner)
        {
            if (inner.Tentativas == 0)
                inner.Tentativas = getTentativas();

            cmd = inner.VersaoAtual.VersaoAlta >= 6 ? Utils.INNERCMD_RECEBE_SOLICITACAO_BIO_NOVO : Utils.INNERCMD_RECEBE_SOLICITACAO_BIO;
            inner.EstadoAnterior = this;
            inner.EstadoAtual = Espera.getInstance();
            inner.ProximoEstado = getProximoEstado();
            ValidarRetorno(retorno = inner.Comunicacao.ReceberDados(inner.Numero, cmd,
                cmd == Utils.INNERCMD_RECEBE_SOLICITACAO_BIO && inner.VersaoAtual.TipoModuloBio == Constantes.TipoModuloBioNitgen ? 17 : 18), inner);
        }

        protected virtual int getTentativas()
        {
            return Constantes.TentativasConModelo;
        }

        protected virtual EstadoInner getProximoEstado()
        {
            return TratarModeloBioRecebido.getInstance();
        }
    }
}
