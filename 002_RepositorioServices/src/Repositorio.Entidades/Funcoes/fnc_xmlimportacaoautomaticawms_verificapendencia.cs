namespace Repositorio.Entidades.Funcoes
{
    public class fnc_xmlimportacaoautomaticawms_verificapendencia
    {
    }
}
