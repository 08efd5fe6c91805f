namespace AtualizadorDeFirmware.ModeloBio
{
    public class FIM2 : ModeloAbstract
    {
        public override string Modelo()
        {
            return "incompatível".ToString();
        }

        public override int QuantidadeMaxima()
        {
            return 100;
        }
    }
}
