/*
 * XmlSerializer writes enum members by name, so renaming Autorizacao or Cancelamento changes the
 * wire value.
 */
namespace Services.WS.MultiCTe.CTe.Versao1
{
    public enum TipoXML
    {
        Autorizacao = 0,
        Cancelamento = 1
    }
}
