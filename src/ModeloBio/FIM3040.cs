/*
 * Biometric model whose label is "3040 Light" and whose maximum quantity is 1000.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
    public class FIM3040 : ModeloAbstract
    {
        public override string Modelo()
        {
            return "3040 Light";
        }

        public override int QuantidadeMaxima()
        {
            return 1000;
        }
    }
}
