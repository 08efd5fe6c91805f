using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using AtualizadorDeFirmware.Entidades;
using Xunit;

namespace AtualizadorDeFirmware.Tests
{
    /// <summary>
    /// Builds the encrypted image as PrepararDados does and decrypts it with the seed the signature
    /// carries.
    /// </summary>
    public class ImagemFirmwareTests
    {
        private static readonly byte[] curto = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
        private static readonly byte[] inteiro = Enumerable.Range(1, 16).Select(b => (byte)(b * 0x0B)).ToArray();

        /// <summary>
        /// A record of 8 bytes at the first row, none in the second and 16 bytes at offset 8 of the
        /// third: every byte lands at its address, the empty row is FF and the rest keeps the
        /// FF FF FF 00 filler.
        /// </summary>
        [Theory]
        [InlineData("Inner Acesso2 2.0_18_06_01", 0x2000, 0x1000 * 170)]
        [InlineData("Inner Acesso 1.1.0_14_05_03", 0x1800, 768)]
        public void ImagemDecifradaTrazCadaByteNoSeuEndereco(string cabecalho, int inicio, int tamanho)
        {
            string pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(pasta);
            var registros = new List<string> { ArquivoFirmware.Registro(4, 0, new byte[2]), ArquivoFirmware.Registro(0, inicio, curto),
                ArquivoFirmware.Registro(0, inicio + 0x208, inteiro), ":00000001FF" };
            Utils.idioma = "Portugues";
            var ler = new TratadorTop();
            var produto = new Produto();
            var worker = new BackgroundWorker { WorkerReportsProgress = true };

            Assert.True(ler.ValidarArquivo(ArquivoFirmware.Criar(pasta, "fw.top", cabecalho, registros), ref produto));
            Directory.Delete(pasta, true);
            string[] pagFinal = new string[ler.LstDescripto.Count];
            if (inicio == 0x2000)
            {
                ler.CriarProgMemHexAcesso2(ref pagFinal);
                ler.CriptografarProgMemAcesso2(worker, ref pagFinal, 0);
            }
            else
            {
                ler.iniciarArrayAcesso1();
                ler.CriarProgMemHexAcesso1(ref pagFinal);
                ler.CriptografarProgMemAcesso1(worker, ref pagFinal, 0);
            }

            int semente = ler.BufferSementes[ler.PosicaoInicialDaSemente] | ler.BufferSementes[ler.PosicaoInicialDaSemente + 1] << 8;
            for (int k = 0; k < tamanho; k++)
            {
                byte esperado = k >= 256 && k < 512 ? (byte)0xFF : k < 8 ? curto[k] : k >= 520 && k < 536 ? inteiro[k - 520] : (byte)(k % 4 == 3 ? 0 : 0xFF);
                Assert.True(esperado == (byte)(ler.ArrayProgMemCripto[k] ^ (semente >> 8) ^ (semente & 0xFF)), "byte " + k);
                semente = semente * 29972 % 63703;
            }
        }
    }
}
