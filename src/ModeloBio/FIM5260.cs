/*
 * Reports the model code "5260" and an upper limit of 5000 through the ModeloAbstract overrides.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
    public class FIM5260 : ModeloAbstract
    {
        public override string Modelo()
        {
            return "5260";
        }

        public override int QuantidadeMaxima()
        {
            return 5000;
        }
    }
}
