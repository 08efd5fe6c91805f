/*
 * Wraps a Brimeno InnerInterface bound to one port number. AbrirPorta and FecharPorta keep
 * isPortaAberta in step with the interface. The state classes send and receive through EnviarDados
 * and ReceberDados, which report success as a bool.
 */
using System;
using AtualizadorDeFirmware.Entidades;
using Brimeno.Inner.Interface;

namespace AtualizadorDeFirmware
{
    public class InnerComunicacao
    {
        public bool IsPortaAberta
        {
            set { isPortaAberta = value; }
            get { return isPortaAberta; }
        }
        public Brimeno.Inner.Interface.InnerInterface InnerInterface { get; set; }
        int porta;
        bool isPortaAberta = false;
        
        public InnerComunicacao(int porta)
        {
            InnerInterface = new Brimeno.Inner.Interface.InnerInterface();
            this.porta = porta;
        }

        public bool AbrirPorta()
        {
            // When already marked open nothing is called and true is returned; otherwise
            // FinishComm ends any earlier session before InitComm.
            if (!isPortaAberta)
            {
                InnerInterface.FinishComm();
                isPortaAberta = InnerInterface.InitComm(porta);
                return isPortaAberta;
            }
            else
                return true;
        }

        /// <summary>
        /// A successful FinishComm clears the flag, so AbrirPorta opens the port again.
        /// </summary>
        public bool FecharPorta()
        {
            isPortaAberta  = !InnerInterface.FinishComm();
            return !isPortaAberta;
        }
        
        /// <summary>
        /// Packet number 0 is passed; exceptions are logged and become false, which ValidarRetorno
        /// treats as a failed attempt.
        /// </summary>
        public bool EnviarDados(int nInner, byte[] BufferComm, byte Comando)
        {
            try
            {
                byte pacote = 0;
                return InnerInterface.SendData(nInner, Comando, ref BufferComm, pacote);
            }
            catch (Exception err)
            {
                Utils.GravaErro(err.Message + "\n" + err.StackTrace);
                Console.WriteLine(err.Message);
                return false;
            }
        }

        /// <summary>
        /// Same as above with an explicit packet number.
        /// </summary>
        public bool EnviarDados(int nInner, byte[] BufferComm, byte Comando, byte pacote)
        {
            try
            {
                return InnerInterface.SendData(nInner, Comando, ref BufferComm, pacote);
            }
            catch (Exception err)
            {
                Utils.GravaErro(err.Message + "\n" + err.StackTrace);
                Console.WriteLine(err.Message);
                return false;
            }
        }

        /// <summary>
        /// Unlike EnviarDados, exceptions here are not caught and reach the caller.
        /// </summary>
        public bool ReceberDados(int nInner,byte Comando,int tamanho)
        {        
            return InnerInterface.ReceiveData(nInner, Comando, tamanho);
        }

        /// <summary>
        /// Answers the device with Constantes.ACK.
        /// </summary>
        public bool ResponderAck(int NumeroInner)
        {
            return InnerInterface.SendResponse(NumeroInner, Constantes.ACK);
        }
    }
}
