// Stand-in for the Inner access terminal (a device), which these machines do not have. It
// connects to the port of the Inner.dll stand-in (stubs/Inner, whose wire format it speaks),
// tells its number and answers each command from what it was sent and from its settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SimuladorInner
{
    public class Terminal
    {
        public string Host = "localhost";
        public int Porta = 3570;
        public int Numero = 1;
        public byte LinhaProduto = 18;
        public byte VersaoAlta = 5;
        public byte VersaoBaixa = 0;
        /// <summary>
        /// Board code as the program's board tables know it: a number for the 17-byte answer
        /// ("80" is 5060), four characters for the 18-byte one ("5060", "SM25"); null: none.
        /// </summary>
        public string Placa;
        public byte TipoModuloBio;
        public short Bilhetes;
        public short Usuarios;
        public int TempoApagar = 1500;
        /// <summary>
        /// A command refused (NACK) the first time it comes, as a busy terminal does; 0: none.
        /// </summary>
        public byte RecusarUmaVez;
        public Action<string> Registro = Console.WriteLine;

        /// <summary>
        /// Null until a signature arrives, then whether its checksum matched.
        /// </summary>
        public bool? AssinaturaAceita { get; private set; }

        private readonly Dictionary<int, byte[]> paginas = new Dictionary<int, byte[]>();
        private readonly Dictionary<int, byte[]> pacotes = new Dictionary<int, byte[]>();
        private int pacoteLido;
        private int requisicaoBio;
        private bool bioPronto;
        private DateTime apagadoEm = DateTime.MaxValue;
        private volatile bool parado;
        private TcpClient cliente;
        private Thread execucao;

        public void Iniciar()
        {
            execucao = new Thread(Executar) { IsBackground = true };
            execucao.Start();
        }

        public void Parar()
        {
            parado = true;
            TcpClient atual = cliente;
            if (atual != null)
                atual.Close();
            execucao.Join();
        }

        /// <summary>
        /// Connects, and connects again a second after the connection drops or is refused.
        /// </summary>
        private void Executar()
        {
            while (!parado)
            {
                try
                {
                    using (cliente = new TcpClient(Host, Porta))
                    {
                        NetworkStream fluxo = cliente.GetStream();
                        Escrever(fluxo, 'C', 0, BitConverter.GetBytes(Numero));
                        Registro("Conectado como Inner " + Numero);
                        byte[] cabecalho;
                        while (!parado && (cabecalho = LerBytes(fluxo, 7)) != null)
                        {
                            byte[] dados = LerBytes(fluxo, BitConverter.ToInt32(cabecalho, 3));
                            if (dados == null)
                                break;
                            Responder(fluxo, (char)cabecalho[0], cabecalho[1], dados);
                        }
                    }
                }
                catch (SocketException) { }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                if (!parado)
                    Thread.Sleep(1000);
            }
        }

        private void Responder(NetworkStream fluxo, char tipo, byte comando, byte[] dados)
        {
            if (tipo == 'R')
            {
                int tamanho = BitConverter.ToInt32(dados, 0);
                Registro("Comando " + comando + ": pede " + tamanho + " bytes");
                byte[] resposta = Ler(comando, tamanho);
                if (resposta == null)
                    Escrever(fluxo, 'N', comando, new byte[0]);
                else
                    Escrever(fluxo, 'D', comando, resposta);
            }
            else if (tipo == 'S')
            {
                Registro("Comando " + comando + ": " + dados.Length + " bytes");
                bool recusado = comando == RecusarUmaVez;
                if (recusado)
                    RecusarUmaVez = 0;
                Escrever(fluxo, !recusado && Receber(comando, dados) ? 'K' : 'N', comando, new byte[0]);
            }
        }

        private byte[] Ler(byte comando, int tamanho)
        {
            DateTime agora = DateTime.Now;
            switch (comando)
            {
                case 201:
                    return new byte[] { (byte)agora.Day, (byte)agora.Month, (byte)(agora.Year - 2000), (byte)agora.Hour, (byte)agora.Minute };
                case 250:
                    return new byte[] { LinhaProduto, VersaoAlta, VersaoBaixa, (byte)(Placa == null ? 0 : 1), TipoModuloBio, 0, 0, 0 };
                case 235:
                    return BitConverter.GetBytes(Bilhetes);
                case 220:
                case 240:
                    return RespostaBio(tamanho);
                case 242:
                    return new byte[] { (byte)(paginas.Count > 0 ? 1 : 0) };
                case 246:
                    return new byte[] { (byte)(agora >= apagadoEm ? 1 : 0) };
                case 225:
                    byte[] pacote;
                    if (!pacotes.TryGetValue(pacoteLido, out pacote))
                        pacote = new byte[0];
                    return pacote.Take(tamanho).ToArray();
            }
            return null;
        }

        /// <summary>
        /// The first read after a request answers "still working" (status 0), the next one the
        /// board code (request 1) or the user count (request 3).
        /// </summary>
        private byte[] RespostaBio(int tamanho)
        {
            byte[] resposta = new byte[tamanho];
            int status = tamanho == 17 ? 0 : 1;
            if (!bioPronto)
            {
                bioPronto = true;
                return resposta;
            }
            resposta[status] = 1;
            if (requisicaoBio == 3)
                Array.Copy(BitConverter.GetBytes(Usuarios), 0, resposta, status + 1, 2);
            else if (tamanho == 17)
                byte.TryParse(Placa, out resposta[1]);
            else
                Encoding.ASCII.GetBytes(Placa.PadRight(4, '\0'), 0, 4, resposta, 2);
            return resposta;
        }

        private bool Receber(byte comando, byte[] dados)
        {
            switch (comando)
            {
                case 120:
                case 140:
                    requisicaoBio = dados.Length == 17 ? dados[0] : dados[1];
                    bioPronto = false;
                    return true;
                case 181:
                    paginas[dados[0]] = dados.Skip(1).ToArray();
                    return true;
                case 190:
                    pacotes.Clear();
                    apagadoEm = DateTime.Now.AddMilliseconds(TempoApagar);
                    return true;
                case 191:
                    // The program swaps the byte pairs after the packet number; swapped back here.
                    byte[] pacote = dados.Skip(1).ToArray();
                    for (int i = 0; i + 1 < pacote.Length; i += 2)
                    {
                        byte troca = pacote[i];
                        pacote[i] = pacote[i + 1];
                        pacote[i + 1] = troca;
                    }
                    pacotes[dados[0]] = pacote;
                    return true;
                case 125:
                    pacoteLido = dados[0];
                    return true;
                case 192:
                    ushort soma = 0;
                    foreach (byte[] p in pacotes.Values)
                        foreach (byte b in p)
                            soma += b;
                    AssinaturaAceita = BitConverter.ToUInt16(dados, 2) == soma;
                    Registro(AssinaturaAceita.Value ? "Assinatura aceita: firmware gravado" : "Assinatura recusada: checksum diferente");
                    return AssinaturaAceita.Value;
            }
            return false;
        }

        private static void Escrever(NetworkStream fluxo, char tipo, byte comando, byte[] dados)
        {
            byte[] quadro = new byte[7 + dados.Length];
            quadro[0] = (byte)tipo;
            quadro[1] = comando;
            Array.Copy(BitConverter.GetBytes(dados.Length), 0, quadro, 3, 4);
            Array.Copy(dados, 0, quadro, 7, dados.Length);
            fluxo.Write(quadro, 0, quadro.Length);
        }

        private static byte[] LerBytes(NetworkStream fluxo, int tamanho)
        {
            byte[] bytes = new byte[tamanho];
            for (int lidos = 0, n; lidos < tamanho; lidos += n)
            {
                n = fluxo.Read(bytes, lidos, tamanho - lidos);
                if (n == 0)
                    return null;
            }
            return bytes;
        }
    }
}
