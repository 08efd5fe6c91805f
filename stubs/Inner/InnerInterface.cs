// Stand-in for the maker's library Inner.dll (assembly Inner, version 1.0.0.2), which cannot be
// had here. It holds only the members AtualizadorDeFirmware calls and does the work over TCP:
// InitComm listens on the port, each terminal that connects tells its number, the send calls
// write a frame to that terminal and its answers come back as events.
//
// Wire format (this stand-in's own; stubs/SimuladorInner speaks it). Every frame is
//   tipo (1 byte, ASCII) | comando (1) | pacote (1) | tamanho (4, little-endian) | dados (tamanho bytes)
// Library to terminal:
//   'S' SendData: dados are the command's bytes.
//   'R' ReceiveData: dados hold the size asked, as a little-endian Int32.
//   'A' SendResponse: comando is the response (6 = ACK); no dados.
// Terminal to library:
//   'C' its first frame: dados hold the terminal number, as a little-endian Int32.
//   'K' ACK and 'N' NACK of the last command, 'D' the data a ReceiveData asked for.
// A terminal that does not answer an 'S' or 'R' within TempoResposta raises OnTimeout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Brimeno.Inner.Interface
{
    public class Evento : EventArgs
    {
        public int NumeroInner { get; set; }
    }

    public class Ack : Evento { }
    public class Nack : Evento { }
    public class Connected : Evento { }
    public class Disconnected : Evento { }
    public class Ticket : Evento { }
    public class TimeoutInner : Evento { }

    public class Data : Evento
    {
        public byte[] Pacote { get; set; }
    }

    public class InnerInterface
    {
        public const int TempoResposta = 5000;

        // One communication per process: the instance whose InitComm opened the port.
        private static InnerInterface aberta;
        private static readonly object trava = new object();

        private TcpListener servidor;
        private readonly Dictionary<int, Conexao> conexoes = new Dictionary<int, Conexao>();

        public event EventHandler<Ack> OnAck;
        public event EventHandler<Nack> OnNack;
        public event EventHandler<Connected> OnConnected;
        public event EventHandler<Disconnected> OnDisconnected;
        public event EventHandler<Data> OnData;
        public event EventHandler<Ticket> OnTicket;
        public event EventHandler<TimeoutInner> OnTimeout;

        public bool InitComm(int porta)
        {
            FinishComm();
            try
            {
                servidor = new TcpListener(IPAddress.Any, porta);
                servidor.Start();
            }
            catch (SocketException)
            {
                return false;
            }
            lock (trava) aberta = this;
            new Thread(Aceitar) { IsBackground = true }.Start();
            return true;
        }

        /// <summary>
        /// Ends whatever communication the process has open, whichever instance opened it, and
        /// returns true: the port is closed.
        /// </summary>
        public bool FinishComm()
        {
            InnerInterface anterior;
            lock (trava)
            {
                anterior = aberta;
                aberta = null;
            }
            if (anterior != null)
            {
                anterior.servidor.Stop();
                lock (anterior.conexoes)
                {
                    foreach (Conexao conexao in anterior.conexoes.Values)
                        conexao.Fechar();
                    anterior.conexoes.Clear();
                }
            }
            return true;
        }

        public bool SendData(int inner, byte comando, ref byte[] dados, byte pacote)
        {
            return Enviar(inner, 'S', comando, pacote, dados, true);
        }

        public bool ReceiveData(int inner, byte comando, int tamanho)
        {
            return Enviar(inner, 'R', comando, 0, BitConverter.GetBytes(tamanho), true);
        }

        public bool SendResponse(int inner, byte comando)
        {
            return Enviar(inner, 'A', comando, 0, new byte[0], false);
        }

        private bool Enviar(int inner, char tipo, byte comando, byte pacote, byte[] dados, bool aguardaResposta)
        {
            Conexao conexao;
            lock (conexoes)
            {
                if (!conexoes.TryGetValue(inner, out conexao))
                    return false;
            }
            return conexao.Escrever(tipo, comando, pacote, dados, aguardaResposta);
        }

        private void Aceitar()
        {
            try
            {
                while (true)
                {
                    TcpClient cliente = servidor.AcceptTcpClient();
                    new Thread(() => Atender(new Conexao(this, cliente))) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Atender(Conexao conexao)
        {
            try
            {
                byte[] quadro = conexao.Ler();
                if (quadro == null || quadro[0] != 'C')
                {
                    conexao.Fechar();
                    return;
                }
                conexao.Numero = BitConverter.ToInt32(quadro, 7);
                Conexao antiga;
                lock (conexoes)
                {
                    if (!EstaAberta())
                    {
                        conexao.Fechar();
                        return;
                    }
                    conexoes.TryGetValue(conexao.Numero, out antiga);
                    conexoes[conexao.Numero] = conexao;
                }
                if (antiga != null)
                    antiga.Fechar();
                Disparar(OnConnected, new Connected { NumeroInner = conexao.Numero });

                while ((quadro = conexao.Ler()) != null)
                {
                    conexao.Desarmar();
                    switch ((char)quadro[0])
                    {
                        case 'K':
                            Disparar(OnAck, new Ack { NumeroInner = conexao.Numero });
                            break;
                        case 'N':
                            Disparar(OnNack, new Nack { NumeroInner = conexao.Numero });
                            break;
                        case 'D':
                            byte[] pacote = new byte[quadro.Length - 7];
                            Array.Copy(quadro, 7, pacote, 0, pacote.Length);
                            Disparar(OnData, new Data { NumeroInner = conexao.Numero, Pacote = pacote });
                            break;
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }

            conexao.Fechar();
            bool era;
            lock (conexoes)
            {
                Conexao registrada;
                era = conexoes.TryGetValue(conexao.Numero, out registrada) && registrada == conexao;
                if (era)
                    conexoes.Remove(conexao.Numero);
            }
            if (era)
                Disparar(OnDisconnected, new Disconnected { NumeroInner = conexao.Numero });
        }

        private bool EstaAberta()
        {
            lock (trava) return aberta == this;
        }

        private void Disparar<T>(EventHandler<T> evento, T argumentos) where T : Evento
        {
            if (evento != null && EstaAberta())
                evento(this, argumentos);
        }

        private class Conexao
        {
            private readonly InnerInterface dono;
            private readonly TcpClient cliente;
            private readonly NetworkStream fluxo;
            private readonly Timer espera;

            public int Numero { get; set; }

            public Conexao(InnerInterface dono, TcpClient cliente)
            {
                this.dono = dono;
                this.cliente = cliente;
                fluxo = cliente.GetStream();
                espera = new Timer(_ => dono.Disparar(dono.OnTimeout, new TimeoutInner { NumeroInner = Numero }));
            }

            public bool Escrever(char tipo, byte comando, byte pacote, byte[] dados, bool aguardaResposta)
            {
                byte[] quadro = new byte[7 + dados.Length];
                quadro[0] = (byte)tipo;
                quadro[1] = comando;
                quadro[2] = pacote;
                Array.Copy(BitConverter.GetBytes(dados.Length), 0, quadro, 3, 4);
                Array.Copy(dados, 0, quadro, 7, dados.Length);
                try
                {
                    lock (fluxo)
                    {
                        if (aguardaResposta)
                            espera.Change(TempoResposta, Timeout.Infinite);
                        fluxo.Write(quadro, 0, quadro.Length);
                    }
                    return true;
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                Desarmar();
                return false;
            }

            /// <summary>
            /// The whole frame, header included; null when the connection closed.
            /// </summary>
            public byte[] Ler()
            {
                byte[] cabecalho = LerBytes(7);
                if (cabecalho == null)
                    return null;
                byte[] dados = LerBytes(BitConverter.ToInt32(cabecalho, 3));
                if (dados == null)
                    return null;
                byte[] quadro = new byte[7 + dados.Length];
                Array.Copy(cabecalho, quadro, 7);
                Array.Copy(dados, 0, quadro, 7, dados.Length);
                return quadro;
            }

            private byte[] LerBytes(int tamanho)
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

            public void Desarmar()
            {
                espera.Change(Timeout.Infinite, Timeout.Infinite);
            }

            public void Fechar()
            {
                Desarmar();
                cliente.Close();
            }
        }
    }
}
