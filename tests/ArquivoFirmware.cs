/*
 * Writes encrypted firmware files for the tests. Criar encrypts the header and the record lines
 * from Registros with one running 16-bit sequence, sums the encrypted bytes to place the seed in a
 * 512-character first line, then appends optional plain pages. The sequence carries on from each
 * line to the next, so the lines can only be decrypted in the order written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AtualizadorDeFirmware.Tests
{
    /// <summary>
    /// Writes firmware files in the layout TratadorTop.ValidarArquivo reads: line 0 hex holding the
    /// seed at (checksum % 128) * 4, the encrypted header and Intel HEX records, then optional
    /// plain page lines between "****" and "***".
    /// </summary>
    public static class ArquivoFirmware
    {
        /// <summary>
        /// Rows of 256 bytes (16 records) from the address given, the data taken from the row and
        /// record numbers.
        /// </summary>
        public static List<string> Registros(int endereco, int linhas)
        {
            // Data record i sits at endereco + i*16 and holds i*7 + b for b = 0..15, cut to a
            // byte, so record 37 starts with 259 → 0x03.
            var registros = new List<string> { Registro(4, 0, new byte[2]) };
            for (int i = 0; i < linhas * 16; i++)
                registros.Add(Registro(0, endereco + i * 16, Enumerable.Range(0, 16).Select(b => (byte)(i * 7 + b)).ToArray()));
            registros.Add(":00000001FF");
            return registros;
        }

        public static string Criar(string pasta, string nome, string cabecalho, List<string> registros, List<string> paginas = null)
        {
            ushort semente = 0x5A3C;
            ushort sequencia = semente;
            var linhas = new List<string> { Criptografar(cabecalho, ref sequencia) };
            linhas.AddRange(registros.Select(r => Criptografar(r, ref sequencia)));

            // The ushort sum wraps. soma % 128 picks one of 128 four-character slots, at offsets 0
            // to 508. The seed goes in low byte first, so 0x5A3C is written as 3C5A.
            ushort soma = 0;
            foreach (string linha in linhas)
                for (int i = 0; i < linha.Length; i += 2)
                    soma += Convert.ToByte(linha.Substring(i, 2), 16);
            var primeira = new StringBuilder(new string('7', 512));
            int posicao = (soma % 128) * 4;
            primeira.Remove(posicao, 4).Insert(posicao, (semente & 0xFF).ToString("X2") + (semente >> 8).ToString("X2"));
            linhas.Insert(0, primeira.ToString());

            if (paginas != null)
            {
                linhas.Add("****");
                linhas.AddRange(paginas);
                linhas.Add("***");
            }
            string caminho = Path.Combine(pasta, nome);
            File.WriteAllLines(caminho, linhas);
            return caminho;
        }

        public static string Registro(int tipo, int endereco, byte[] dados)
        {
            var bytes = new List<byte> { (byte)dados.Length, (byte)(endereco >> 8), (byte)endereco, (byte)tipo };
            bytes.AddRange(dados);
            // This is the two's complement of the byte sum, so all bytes of a record add to 0 mod
            // 256: 0+0+0+1 = 1 gives the FF of ':00000001FF'.
            bytes.Add((byte)(-bytes.Sum(b => b)));
            return ":" + string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        private static string Criptografar(string texto, ref ushort sequencia)
        {
            var saida = new StringBuilder();
            foreach (char c in texto)
            {
                // Each character becomes two hex digits. The next step is computed in int, which
                // reaches at most about 1.96e9, and the result stays below 63703.
                saida.Append(((byte)c ^ (sequencia >> 8) ^ (sequencia & 0xFF)).ToString("X2"));
                sequencia = (ushort)(sequencia * 29972 % 63703);
            }
            return saida.ToString();
        }
    }
}
