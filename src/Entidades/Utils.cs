/*
 * Shared static helpers: command codes and payload sizes for talking to the Inner device, numeric
 * ids of user-facing messages, and translation of those ids into text in the chosen language.
 * ResolveResString turns an id plus a language offset into a resource key and reads it through the
 * ResourceManager property, which is rebuilt whenever idioma changes. NomearControle and
 * NomearControlesTab use it to label controls whose Tag holds an id. The remaining methods are
 * independent conversions: base changes, digit filtering and parsing, right-truncation, appending
 * to an error log, and byte-array comparison.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using AtualizadorDeFirmware.Recursos;

namespace AtualizadorDeFirmware.Entidades
{
	public class Utils
	{
        /// <summary>
        /// Command codes exchanged with the Inner device; a SIZE_ or INNER_SIZE_ field placed after
        /// a command is grouped with that command.
        /// </summary>
        public static byte INNERCMD_REQUISICAO_FW_NOR = 2;

        public static byte INNERCMD_ENVIA_CONFIGURACAO = 100;
        public static byte SIZE_CONFIGURACAO = 50;

        public static byte INNERCMD_ENVIA_RELOGIO = 101;
        public static byte SIZE_RELOGIO = 5;

        public static byte INNERCMD_ENVIA_RELOGIO_SEGUNDOS = 117;
        public static byte SIZE_RELOGIO_SEGUNDOS = 6;

        public static byte INNERCMD_RECEBE_RELOGIO_SEM_SEGUNDO = 201;
        public static byte SIZE_RECEBE_RELOGIO = 5;

        public static byte INNERCMD_ENVIA_LISTA = 102;
        public static int INNER_SIZE_LISTA_NORMAL = 9000;

        public static byte INNERCMD_ENVIA_HORARIOS = 103;
        public static int INNER_SIZE_HORARIOS_NORMAL = 2800;

        public static byte INNERCMD_ENVIA_SIRENE = 105;
        public static byte INNER_SIZE_SIRENE_NORMAL = 150;

        public static byte INNERCMD_ENVIA_LISTAPLUS = 110;
        /// <summary>
        /// 45000 is also the packet length ReceberFirmware and TratarFirmwareRecebido use when
        /// reading firmware back from the device.
        /// </summary>
        public static int INNER_SIZE_LISTA_PLUS = 45000;
        public static byte INNERCMD_ENVIA_LISTAPLUS_VARIAVEL = 115;

        public static byte INNERCMD_ENVIA_HORARIOSPLUS = 111;
        public static int INNER_SIZE_HORARIOS_PLUS = 5600;

        public static byte INNERCMD_ENVIA_SIRENEPLUS = 112;
        public static int INNER_SIZE_SIRENE_PLUS = 300;

        public static byte INNERCMD_ENVIA_MENSAGENS = 106;
        public static int SIZE_ENVIA_MENSAGENS = 416;

        public static byte INNERCMD_PING = 10;
        public static byte SIZE_PING = 0;

        public static byte INNERCMD_ENVIA_HORARIOVERAO = 113;
        public static byte SIZE_HORARIOVERAO = 10;

        public static byte INNERCMD_ENVIA_HORARIOCOLETAAUTO = 116;
        public static byte SIZE_HORARIOCOLETAAUTO = 20;

        public static byte INNERCMD_ENVIA_SOLICITACAO_BIO = 120;
        public static byte INNERCMD_ENVIA_GENERICO = 125;
        public static byte SIZE_GENERICO = 66;

        public static byte INNERCMD_ENVIA_FUNCOES = 128;
        public static byte SIZE_ENVIA_FUNCOES = 10;

        public static byte INNERCMD_ENVIA_MUDANCA_AUTOMATICA = 134;

        public static byte INNERCMD_ENVIA_SOLICITACAO_BIO_NOVO = 140;

        public static byte SIZE_ENVIA_MUDANCA_AUTOMATICA = 77;

        public static byte INNERCMD_ENVIA_PG = 181;

        public static byte INNERCMD_APAGA_FW_NOR = 190;
        public static byte INNERCMD_ENVIA_FW = 191;
        public static byte INNERCMD_ENVIA_ASSINATURA_FW = 192;

        public static byte INNERCMD_APAGA_FW_NOR_FAB = 193;
        public static byte INNERCMD_ENVIA_FW_FAB = 194;
        public static byte INNERCMD_ENVIA_ASSINATURA_FW_FAB = 195;

        public static byte INNERCMD_STATUS_PG = 242;
        public static byte INNERCMD_STATUS_APAGOU_FW_NOR = 246;
        public static byte INNERCMD_STATUS_APAGOU_FW_FAB_NOR = 247;

        /// <summary>
        /// Each receive code is its send code plus 100, for example 100 + 100 = 200 and 102 + 100 =
        /// 202. These fields are int because byte + int arithmetic yields int.
        /// </summary>
        public static int INNERCMD_RECEBE_CONFIGURACAO = INNERCMD_ENVIA_CONFIGURACAO + 100;
        public static int INNERCMD_RECEBE_RELOGIO = INNERCMD_ENVIA_RELOGIO + 100;
        public static int INNERCMD_RECEBE_LISTA = INNERCMD_ENVIA_LISTA + 100;
        public static int INNERCMD_RECEBE_HORARIOS = INNERCMD_ENVIA_HORARIOS + 100;
        public static byte INNERCMD_RECEBE_BILHETES = 204;
        public static int INNERCMD_RECEBE_SIRENE = INNERCMD_ENVIA_SIRENE + 100;
        public static int INNERCMD_RECEBE_MENSAGENS = INNERCMD_ENVIA_MENSAGENS + 100;
        /// <summary>
        /// Here the sum 125 + 100 = 225 is narrowed back to byte; Convert.ToByte would throw during
        /// static initialization if the sum exceeded 255.
        /// </summary>
        public static byte INNERCMD_RECEBE_GENERICO = Convert.ToByte(INNERCMD_ENVIA_GENERICO + 100);
        public static byte INNERCMD_RECEBE_INFO = 209;
        public static byte SIZE_INFO = 4;
        public static byte INNERCMD_RECEBE_SOLICITACAO_BIO = 220;
        public static byte INNERCMD_RECEBE_SOLICITACAO_BIO_NOVO = 240;
        public static byte INNERCMD_RECEBE_QTD_BILHETES_OFF = 235;
        public static byte INNERCMD_RECEBE_FIRMWARE = 250;


        /// <summary>
        /// Selects both the resource set read by ResourceManager and the id offset added in
        /// ResolveResString; values other than the three names matched there use offset 0.
        /// </summary>
        public static string idioma = "";

        public static string CaminhoPadrao { get; set; }

        /// <summary>
        /// The constants from enviar onward are message ids passed to ResolveResString and
        /// AtualizarStatus; for example dadosDiferente (24) becomes key "A024", or "A10024" when
        /// idioma is "Ingles".
        /// </summary>
        public const int VersaoEmulada = 4;
        public const int enviar = 1;
        public const int sair = 2;
        public const int caminhoDoArquivo = 3;
        public const int numeroInner = 4;
        public const int enviarFirmware = 5;
        public const int aguarde = 6;
        public const int iniciandoEnvio = 7;
        public const int validado = 8;
        public const int leitura = 9;
        public const int preparando = 10;
        public const int apagando = 11;
        public const int erroEnviarApagar = 12;
        public const int erroapagar = 13;
        public const int apagado = 14;
        public const int preparandoDados = 15;
        public const int montando = 16;
        public const int enviandoFirmware = 17;
        public const int dadosEnviados = 18;
        public const int erroEnviarDados = 19;
        public const int solicitandoDados = 20;
        public const int falhaSolicitandoDados = 21;
        public const int verificandoDados = 22;
        public const int falhaRequisitar = 23;
        public const int dadosDiferente = 24;
        public const int falhaReceber = 25;
        public const int enviandoAssinatura = 26;
        public const int falhaEnviandoAssinatura = 27;
        public const int firmwareAtualizado = 28;
        public const int falhaFirmwareAtualizado = 29;
        public const int validandoArquivo = 30;
        public const int iniciandoConexao = 31;
        public const int innerConectado = 32;
        public const int erroExisteBilhetes = 33;
        public const int falhaConectar = 34;
        public const int arquivoInvalido = 35;
        public const int versaoDll = 36;
        public const int falhaVersaoIgual = 37;
        public const int falhaVersaoInferior = 38;
        public const int falhaEquipamentoDiferente = 39;
        public const int falhaReceberVersao = 40;
        public const int ignorarVersao = 41;
        public const int desejaEnviarFirmware = 42;
        public const int errocaminhoVazio = 43;
        public const int erroAtualizadorAberto = 44;
        public const int erroPlacaFIMInvalida=45;
        public const int erroUsuariosNaPlacaFim=46;
        public const int validando=47;
        public const int ErroVersaoFWInvalido = 48;

        public const int ErroVersaoFWInvalidoCont = 49;
        public const int ValidandoFirmwareEnviado = 50;

        public const int erroQuantidadeUsuariosBio = 51;

        public const int DllNaoEncontrada = 52; 

        public const int FRANCES = 4;

        /// <summary>
        /// Adds a per-language offset to id and pads the sum to at least three digits, so id 8
        /// gives "A008" by default and "A15008" for "Frances". Literal backslash-n sequences in the
        /// stored text become real line breaks. When the key is missing, GetString yields null and
        /// Replace throws; that error, like any other failure here, is caught and returns "Não
        /// Traduzido".
        /// </summary>
        public static string ResolveResString(int id)
        {
            int var_IndicadorIdioma = 0;

            switch (idioma)
            {
                case "Ingles":
                    var_IndicadorIdioma = 10000;
                    break;
                case "Frances":
                    var_IndicadorIdioma = 15000;
                    break;
                case "Espanhol":
                    var_IndicadorIdioma = 5000;
                    break;
                default:
                    var_IndicadorIdioma = 0;
                    break;
            }
            string txt;
            try
            {
                txt = ResourceManager.GetString("A" + string.Format("{0:D3}", (id + var_IndicadorIdioma)), resourceCulture).Replace("\\n", "\n");
                return txt;
            }
            catch
            {
                return "Não Traduzido";
            }
            

        }

        /// <summary>
        /// Walks the whole control tree below Controle and sets Text on each control whose Tag
        /// holds a message id. The recursive call runs for every child, so nested containers are
        /// labeled too; recursion stops at controls that have no children, because their loop has
        /// nothing to visit. A Tag that is not an integer makes Convert.ToInt32 throw out of this
        /// method.
        /// </summary>
        public static void NomearControlesTab(Control Controle)
        {
            foreach (Control controle in Controle.Controls)
            {
                if (controle.Tag != null && controle.Tag.ToString() != "")
                {
                    controle.Text = ResolveResString(Convert.ToInt32(controle.Tag.ToString()));
                }

                if (controle.Controls.Count >= 0)
                {
                    NomearControlesTab(controle);
                }
            }
        }

        /// <summary>
        /// Single-control version of NomearControlesTab, with no recursion into children.
        /// </summary>
        public static void NomearControle(Control controle)
        {
            if (controle.Tag != null && controle.Tag.ToString() != "")
            {
                controle.Text = ResolveResString(Convert.ToInt32(controle.Tag));
            }
        }

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			// The resource set is rebuilt whenever idioma no longer matches the cached BaseName,
			// so a language change takes effect on the next lookup. Resources are read from the
			// assembly that contains the Portugues type.
			get
			{
                    if (object.ReferenceEquals(resourceMan, null) || resourceMan.BaseName !=  "AtualizadorDeFirmware.Recursos." + idioma)
					{
                        ResourceManager temp = new ResourceManager("AtualizadorDeFirmware.Recursos."+idioma,
						typeof(Portugues).Assembly);
						resourceMan = temp;
					}
					return resourceMan;
			}
		}

		/// <summary>
		/// When left unset, resourceCulture is null, and ResourceManager.GetString then uses the
		/// current UI culture.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		/// Converts through an int, so the input must fit in Int32; for example "1F" from base 16
		/// to base 2 goes 31 and then "11111".
		/// </summary>
		public static string ToBase(string number, int start_base, int target_base)
		{
			int val = Utils.ToBase10(number, start_base);
			return Utils.FromBase10(val, target_base);
		}

		/// <summary>
		/// Sums each digit times base^position, reading from the most significant digit; letters
		/// map to 10 and above by subtracting 55 from the character code ('A' = 65 gives 10). For
		/// example, "1F" in base 16 gives 1*16 + 15 = 31. A base outside 2 to 36 returns 0, and
		/// base 10 goes straight to Convert.ToInt32.
		/// </summary>
		public static int ToBase10(string number, int start_base)
		{
			if (start_base < 2 || start_base > 36)
			{
				return 0;
			}
			if (start_base == 10)
			{
				return Convert.ToInt32(number);
			}
			char[] charray = number.ToCharArray();
			int power = charray.Length - 1;
			int div = start_base;
			int dig;
			int result = 0;
			for (int i = 0; i < charray.Length; i++)
			{
				char ch = charray[i];
				if (char.IsNumber(ch))
				{
					dig = int.Parse(ch.ToString());
				}
				else
				{
					dig = Convert.ToInt32(ch) - 55;
				}
				result += dig * Convert.ToInt32(Math.Pow((double)div, (double)power));
				power--;
			}
			return result;
		}

		/// <summary>
		/// Repeated division: each remainder is prepended as a digit or as a letter (remainder +
		/// 55, so 15 becomes 'F'), and the final quotient becomes the leading digit. For example,
		/// 31 in base 16 gives remainder 15 and quotient 1, which yields "1F". A base outside 2 to
		/// 36 returns an empty string.
		/// </summary>
		public static string FromBase10(int number, int target_base)
		{
			if (target_base < 2 || target_base > 36)
			{
				return "";
			}
			if (target_base == 10)
			{
				return number.ToString();
			}
			int div = target_base;
			int quotient = number;
			string resultado = string.Empty;
			while (quotient >= div)
			{
				int remainder = quotient % div;
				quotient /= div;
				if (remainder < 10)
				{
					resultado = remainder.ToString() + resultado;
				}
				else
				{
					char ch = Convert.ToChar(remainder + 55);
					resultado = ch.ToString() + resultado;
				}
			}
			if (quotient < 10)
			{
				resultado = quotient.ToString() + resultado;
			}
			else
			{
				resultado = Convert.ToChar(quotient + 55).ToString() + resultado;
			}
			return resultado;
		}

		/// <summary>
		/// Keeps the last tamanho characters, so Right("12345", 3) returns "345"; a string that is
		/// already short enough is returned unchanged.
		/// </summary>
		public static string Right(string valor, int tamanho)
		{
			if (valor.Length > tamanho)
			{
				return valor.Substring(valor.Length - tamanho);
			}
			return valor;
		}

		/// <summary>
		/// Keeps a leading minus sign, removes every non-digit and parses the rest, so "-1a2" gives
		/// -12. An empty string, a string with no digits, overflow, and null input (valor.Length
		/// throws) all return 0.
		/// </summary>
		public static int RetornaNumero(string valor)
		{
			int result;
			try
			{
				string sinal = "";
				if (valor.Length > 0)
				{
					if (valor.Substring(0, 1).Equals("-"))
					{
						sinal = "-";
					}
					valor = Utils.Sonumeros(valor);
					if (valor.Equals(""))
					{
						result = 0;
					}
					else
					{
						result = Convert.ToInt32(sinal + valor);
					}
				}
				else
				{
					result = 0;
				}
			}
			catch
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Keeps only the characters '0' to '9', in order, by testing each character against the
		/// ten digit strings; null returns an empty string.
		/// </summary>
		public static string Sonumeros(string texto)
		{
			string auxiliar = "";
			if (texto == null)
			{
				return "";
			}
			for (int i = 0; i < texto.Length; i++)
			{
				string digito = texto.Substring(i, 1);
				for (int n = 0; n <= 9; n++)
				{
					if (digito == n.ToString())
					{
						auxiliar += digito;
					}
				}
			}
			return auxiliar;
		}

		/// <summary>
		/// Appends one line to Erros.txt in the executing assembly's folder; any I/O error is
		/// swallowed, so logging never interrupts the caller.
		/// </summary>
		public static void GravaErro(string erro) {
		    try {
		        string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		        var str = new StreamWriter(exePath + @"\Erros.txt", true);
		        str.WriteLine(erro);
		        str.Close();
		    }
		    catch (Exception) {
		    }
		}

        /// <summary>
        /// Only the first enviados.Length bytes are compared, so extra bytes in recebidos are
        /// ignored, and a recebidos array shorter than enviados makes the indexing throw.
        /// </summary>
        public static bool ComparaBytes(byte[] enviados, byte[] recebidos)
        {
            for(int i =0; i < enviados.Length; i++)
                if (enviados[i] != recebidos[i])
                    return false;

            return true;
        }

	}
}
