/*
 * Exception that carries a descriptive text in Descricao and a Status flag, both given to its
 * constructor.
 */
namespace AtualizadorDeFirmware.Entidades
{
    using System;

    public class ExceptionInterna : Exception
    {
        public string Descricao { get; set; }
        public bool Status { get; set; }

        public ExceptionInterna(string conteudo, bool status)
        {
            Descricao = conteudo;
            Status = status;
        }
    }
}
