/*
 * Reports the model text "6060" and a maximum quantity of 5000 for this type.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
    public class FIM6060 : ModeloAbstract
    {
        public override string Modelo()
        {
            return "6060";
        }

        public override int QuantidadeMaxima()
        {
            return 5000;
        }
    }
}
