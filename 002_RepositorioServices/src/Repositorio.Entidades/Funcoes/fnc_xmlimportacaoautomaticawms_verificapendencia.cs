/*
 * A long id and an access key string, with no error fields.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_xmlimportacaoautomaticawms_verificapendencia
    {
        public long id { get; set; }
        public string chaveacesso { get; set; }
    }
}
