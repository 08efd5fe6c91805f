// Stand-in for the Inner access terminal (a device): starts a Terminal with the settings given as
// name=value arguments, e.g.
//   mono SimuladorInner.exe numero=1 linha=18 versao=5.2 placa=5060 tipobio=1 bilhetes=0 usuarios=0
// host (localhost by default) and porta (3570) say where the program listens; recusar=191 refuses
// the first command 191 once.
using System;
using System.Threading;

namespace SimuladorInner
{
    static class Program
    {
        static void Main(string[] args)
        {
            Terminal terminal = new Terminal();
            foreach (string arg in args)
            {
                string[] par = arg.Split(new[] { '=' }, 2);
                string valor = par.Length > 1 ? par[1] : "";
                switch (par[0].ToLowerInvariant())
                {
                    case "host": terminal.Host = valor; break;
                    case "porta": terminal.Porta = int.Parse(valor); break;
                    case "numero": terminal.Numero = int.Parse(valor); break;
                    case "linha": terminal.LinhaProduto = byte.Parse(valor); break;
                    case "versao":
                        string[] versao = valor.Split('.');
                        terminal.VersaoAlta = byte.Parse(versao[0]);
                        terminal.VersaoBaixa = byte.Parse(versao.Length > 1 ? versao[1] : "0");
                        break;
                    case "placa": terminal.Placa = valor == "" || valor == "nenhuma" ? null : valor; break;
                    case "tipobio": terminal.TipoModuloBio = byte.Parse(valor); break;
                    case "bilhetes": terminal.Bilhetes = short.Parse(valor); break;
                    case "usuarios": terminal.Usuarios = short.Parse(valor); break;
                    case "recusar": terminal.RecusarUmaVez = byte.Parse(valor); break;
                    default:
                        Console.WriteLine("Ajuste desconhecido: " + arg);
                        return;
                }
            }
            Console.WriteLine("Inner " + terminal.Numero + ", linha " + terminal.LinhaProduto + ", versão " + terminal.VersaoAlta + "." + terminal.VersaoBaixa
                + ", placa " + (terminal.Placa ?? "nenhuma") + "; conectando a " + terminal.Host + ":" + terminal.Porta + " (Enter encerra)");
            terminal.Iniciar();
            // Without a console to read from it runs until it is ended.
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            terminal.Parar();
        }
    }
}
