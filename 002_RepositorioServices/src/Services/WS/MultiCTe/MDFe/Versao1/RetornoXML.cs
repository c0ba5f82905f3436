/*
 * One XML entry: its Chave, its TipoXML kind and the XML text.
 */
namespace Services.WS.MultiCTe.MDFe.Versao1
{
    public class RetornoXML
    {
        public string Chave { get; set; }
        public TipoXML TipoXML { get; set; }
        public string XML { get; set; }
    }
}
