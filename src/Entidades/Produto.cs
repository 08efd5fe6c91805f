namespace AtualizadorDeFirmware.Entidades
{
    /// <summary>
    /// Product line and firmware version, of a file (TratadorTop.ValidarArquivo) or of a terminal
    /// (its 8-byte version answer).
    /// </summary>
    public class Produto
    {
        public const int sf31 = Constantes.LinhaInnerAcesso2;
        public const int solus = Constantes.LinhaInnerAcesso1;

        public int LinhaProduto { get; set; }
        public int VersaoAlta { get; set; }
        public int VersaoBaixa { get; set; }
        public bool Biometrico { get; set; }
        public int TipoModuloBio { get; set; }
    }
}
