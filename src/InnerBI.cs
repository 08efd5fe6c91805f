/*
 * Runs one update on the calling thread. It wires a new communication object, the worker and fresh
 * validation state into the Inner, opens the port and loops over the current state. Any message
 * left in MensagemErro becomes an ExceptionInterna.
 */
using System;
using System.Collections.Generic;
using AtualizadorDeFirmware.Entidades;
using System.ComponentModel;
using AtualizadorDeFirmware.Comunicacao;

namespace AtualizadorDeFirmware
{
    public class InnerBI
    {
        public InnerComunicacao Com;
        private Eventos eventos;

        public void IniciarProcesso(Inner inner, BackgroundWorker bgWorker)
        {
            Com = new InnerComunicacao(3570);
            eventos = new Eventos(Com, inner);
            inner.Comunicacao = Com;
            inner.worker = bgWorker;
            inner.RetornosValidacao = new List<Dictionary<string, Boolean>>();
            inner.MensagemErro = "";
            inner.Comunicacao.AbrirPorta();
            // The loop ends only when a state sets Finalizar or throws.
            while (inner.Finalizar == false)
            {
                 inner.EstadoAtual.ProcessarComando(inner);
            }
            if (inner.MensagemErro != "")
                throw new ExceptionInterna(inner.MensagemErro, false);
        }
    }
}
