using System;
using AtualizadorDeFirmware.Estados;
using AtualizadorDeFirmware.Entidades;

//-- eventos do móduloSerial

namespace AtualizadorDeFirmware.Comunicacao
{
    /// <summary>
    /// Bound to one Inner. The shared interface raises events for every terminal, so each handler
    /// ignores events whose NumeroInner differs.
    /// </summary>
    class Eventos
    {
        private InnerComunicacao comunicacao;
        private Inner EquipamentoInner;

        public Eventos(InnerComunicacao comunicacao, Inner inner)
        {
            // quando subscrivo no módulo preciso subscrever todos os eventos posíveis na qual
            // pretendo utilizar
            this.comunicacao = comunicacao;
            this.EquipamentoInner = inner;
            // Subscribing happens here, so calling IniciarEventos again would add each handler a
            // second time and run it twice per event.
            IniciarEventos();
        }

        public void IniciarEventos()
        {
            comunicacao.InnerInterface.OnAck += new EventHandler<Brimeno.Inner.Interface.Ack>(InnerInterface_OnAck);
            comunicacao.InnerInterface.OnConnected += new EventHandler<Brimeno.Inner.Interface.Connected>(InnerInterface_OnConnected);
            comunicacao.InnerInterface.OnData += new EventHandler<Brimeno.Inner.Interface.Data>(InnerInterface_OnData);
            comunicacao.InnerInterface.OnDisconnected += new EventHandler<Brimeno.Inner.Interface.Disconnected>(InnerInterface_OnDisconnected);
            comunicacao.InnerInterface.OnNack += new EventHandler<Brimeno.Inner.Interface.Nack>(InnerInterface_OnNack);
            comunicacao.InnerInterface.OnTicket += new EventHandler<Brimeno.Inner.Interface.Ticket>(InnerInterface_OnTicket);
            comunicacao.InnerInterface.OnTimeout += new EventHandler<Brimeno.Inner.Interface.TimeoutInner>(InnerInterface_OnTimeout);
        }

        public void InnerInterface_OnTimeout(object o, Brimeno.Inner.Interface.TimeoutInner t)
        {
            //Verificar se o evento recebido é da inner que é utilizada por essa classe
            if(EquipamentoInner.Numero == t.NumeroInner)
            {
                 // Going back to the previous state makes it resend its command.
                 EquipamentoInner.EstadoAtual = EquipamentoInner.EstadoAnterior; //tentar enviar de novo
            }
        }

        public void InnerInterface_OnTicket(object o, Brimeno.Inner.Interface.Ticket tic)
        {

        }

        public void InnerInterface_OnNack(object o, Brimeno.Inner.Interface.Nack na)
        {
            //Verificar se o evento recebido é da inner que é utilizada por essa classe
            if (EquipamentoInner.Numero == na.NumeroInner)
            {
                // A refused command is sent again: back to EstadoAnterior, and while packets or
                // pages are sent one packet back, since the send already advanced NumPacote.
                if (EquipamentoInner.ProximoEstado == EquipamentoInner.EstadoAnterior) { EquipamentoInner.NumPacote -= 1; }
                EquipamentoInner.EstadoAtual = EquipamentoInner.EstadoAnterior;
            }
        }

        public void InnerInterface_OnDisconnected(object o, Brimeno.Inner.Interface.Disconnected d)
        {
            //Verificar se o evento recebido é da inner que é utilizada por essa classe
            if (EquipamentoInner.Numero == d.NumeroInner)
            {
                // While firmware is being sent, a disconnect only steps NumPacote back by one so
                // the last packet is sent again; the state is kept. PrepararDados also keeps its
                // state; any other state drops to Espera.
                if (EquipamentoInner.EstadoAnterior is EnviarFirmware) { EquipamentoInner.NumPacote -= 1; }
                else if (!(EquipamentoInner.EstadoAtual is PrepararDados))
                {
                    EquipamentoInner.EstadoAtual = Espera.getInstance();
                }
            }
        }

        public void InnerInterface_OnData(object o, Brimeno.Inner.Interface.Data dt)
        {
            //Verificar se o evento recebido é da inner que é utilizada por essa classe
            if (EquipamentoInner.Numero == dt.NumeroInner)
            {

                // The packet is stored before the state changes so the next state can read it from
                // BufferRecebido.
                EquipamentoInner.BufferRecebido = dt.Pacote;
                EquipamentoInner.EstadoAtual = EquipamentoInner.ProximoEstado;
                EquipamentoInner.CountEventoTimeout = 0;
            }
        }

        public void InnerInterface_OnConnected(object o, Brimeno.Inner.Interface.Connected c)
        {
            //Verificar se o evento recebido é da inner que é utilizada por essa classe
            if (EquipamentoInner.Numero == c.NumeroInner)
            {
                // Same exclusions as on disconnect: during PrepararDados or firmware sending,
                // reconnecting must not skip ahead in the packet sequence, so only Tentativas is
                // reset.
                if (!(EquipamentoInner.EstadoAtual is PrepararDados) && !(EquipamentoInner.EstadoAnterior is EnviarFirmware))
                {
                    Console.WriteLine("Estado " + EquipamentoInner.EstadoAtual.ToString());
                    EquipamentoInner.EstadoAtual = EquipamentoInner.ProximoEstado;
                }

                EquipamentoInner.Tentativas = 0;                
            }
        }

        public void InnerInterface_OnAck(object o, Brimeno.Inner.Interface.Ack ac)
        {
            //Verificar se o evento recebido é da inner que é utilizada por essa classe
            if (EquipamentoInner.Numero == ac.NumeroInner)
            {
                EquipamentoInner.EstadoAtual = EquipamentoInner.ProximoEstado;
                EquipamentoInner.Tentativas = 0;

                //Sem próximo estado: liberando a inner
                if (EquipamentoInner.EstadoAtual == null)
                {
                    EquipamentoInner.Dispose();
                }
            }
        }

    }
}
