/*
 * Reports the model text "desconhecida" and a maximum quantity of 0 for this type.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
    public class FIMDesconhecido : ModeloAbstract
    {
        public override string Modelo()
        {
            return "desconhecida";
        }

        public override int QuantidadeMaxima()
        {
            return 0;
        }
    }
}
