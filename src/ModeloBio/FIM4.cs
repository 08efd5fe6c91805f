/*
 * Reports the model text "incompatível" and a maximum quantity of 100 for this type.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
    public class FIM4 : ModeloAbstract
    {
        public override string Modelo()
        {
            return "incompatível";
        }

        public override int QuantidadeMaxima()
        {
            return 100;
        }
    }
}
