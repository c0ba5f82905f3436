/*
 * Two members, Emissao and Cancelamento, which XmlSerializer writes by name.
 */
namespace Services.WS.MultiCTe.MDFe.Versao1
{
    public enum TipoXML
    {
        Emissao = 0,
        Cancelamento = 1
    }
}
