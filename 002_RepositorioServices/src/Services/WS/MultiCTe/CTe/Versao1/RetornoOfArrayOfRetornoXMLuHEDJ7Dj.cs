/*
 * Reply wrapper pairing a Status flag and Mensagem with an array of RetornoXML.
 */
namespace Services.WS.MultiCTe.CTe.Versao1
{
    public class RetornoOfArrayOfRetornoXMLuHEDJ7Dj
    {
        public bool Status { get; set; }
        public string Mensagem { get; set; }
        public RetornoXML[] Objeto { get; set; }
    }
}
