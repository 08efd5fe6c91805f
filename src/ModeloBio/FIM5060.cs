/*
 * Reports the model text "5060" and a maximum quantity of 1000 for this type.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
    public class FIM5060 : ModeloAbstract
    {
        public override string Modelo()
        {
            return "5060";
        }

        public override int QuantidadeMaxima()
        {
            return 1000;
        }
    }
}
