/*
 * Base for biometric module models giving a name and a maximum count; LCSM25 answers "SM25" and
 * 3000.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
    public abstract class ModeloAbstract
    {
        public abstract string Modelo();
        public abstract int QuantidadeMaxima();
    }

    class LCSM25 : ModeloAbstract
    {

        public override string Modelo()
        {
            return "SM25";
        }

        public override int QuantidadeMaxima()
        {
            return 3000;
        }
    }
}
