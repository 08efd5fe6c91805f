/*
 * Biometric model labelled "incompatível" with a maximum quantity of 5000.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
	public class FIM2030 : ModeloAbstract
	{
		public override string Modelo()
		{
			return "incompatível";
		}
		
		public override int QuantidadeMaxima()
		{
			return 5000;
		}
	}
}
