using AtualizadorDeFirmware.Entidades;

namespace AtualizadorDeFirmware.Estados
{
    /// <summary>
    /// Reads the answer to the user-count request (RequisicaoBio 3) the same way ModeloBio reads
    /// the board model; TratarQtdUsuariosBioRecebida handles it.
    /// </summary>
    class QuantidadeUsuariosBio : ModeloBio
    {
        private static QuantidadeUsuariosBio usuarios;

        public static new QuantidadeUsuariosBio getInstance()
        {
            if (usuarios != null)
                return usuarios;

            return new QuantidadeUsuariosBio();
        }

        protected override int getTentativas()
        {
            return Constantes.TentativasQuantidadeBio;
        }

        protected override EstadoInner getProximoEstado()
        {
            return TratarQtdUsuariosBioRecebida.getInstance();
        }
    }
}
