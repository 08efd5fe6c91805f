/*
 * Plain data holder grouping a card string, three byte fields and a timestamp, with no behavior.
 */
using System;

namespace AtualizadorDeFirmware.Entidades
{
    public class Registro
    {
        public Byte BilheteOnLine { get; set; }
        public String Cartao { get; set; }
        public Byte Origem { get; set; }
        public Byte Complemento { get; set; }
        public DateTime DataHora { get; set; }
    }
}
