/*
 * Only member is Producao = 1, so the default value 0 names none.
 */
namespace Services.WS.MultiCTe.MDFe.Versao1
{
    public enum enuAmbiente
    {
        Producao = 1
    }
}
