/*
 * Idle state of the Inner state machine: it waits until more than 40 seconds have passed since
 * inner.TempoAguardaComando, then hands control to TestarConexao.
 */
namespace AtualizadorDeFirmware.Estados
{
    using AtualizadorDeFirmware.Entidades;
    using System;
    using System.IO.Ports;

    public class Espera:EstadoInner
    {
        private int Count;
       
        private static Espera espera;


        public static Espera getInstance()
        {
            if (espera != null)
                return espera;

            return new Espera();
        }

        public override void ProcessarComando(Inner inner)
        {
            // Math.Abs makes the 40-second limit apply even if TempoAguardaComando lies in the
            // future.
            if (Math.Abs(DateTime.Now.Subtract(inner.TempoAguardaComando).TotalSeconds) > 40)
            { inner.EstadoAtual = TestarConexao.getInstance();  Console.WriteLine("Estado " + GetType().Name); }
        }
    }
}
