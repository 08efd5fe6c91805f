/*
 * Biometric model whose label is "5360 Light" and whose maximum quantity is 1000.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
    public class FIM5360 : ModeloAbstract   
    {
        public override string Modelo()
        {
            return "5360 Light";
        }
        public override int QuantidadeMaxima()
        {
            return 1000;
        }
    }
}
