/*
 * Plain holder for one record: an integer address, an integer length and a data string, which
 * starts empty rather than null.
 */
namespace AtualizadorDeFirmware.Entidades
{
    public class HEXDATA
    {
        int address;
        int datLen;
        string data = "";

        public int Address
        {
            get { return address; }
            set { address = value; }
        }
        public int DatLen
        {
            get { return datLen; }
            set { datLen = value; }
        }
        public string Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
