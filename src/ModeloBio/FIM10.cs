/*
 * Biometric model labelled "incompatível" with a maximum quantity of 100.
 */
namespace AtualizadorDeFirmware.ModeloBio
{
	public class FIM10 : ModeloAbstract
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
