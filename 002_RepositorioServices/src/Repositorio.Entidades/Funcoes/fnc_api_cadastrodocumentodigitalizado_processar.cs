/*
 * Describes one digitized file, with its content carried as a string alongside its name, type and
 * an observation.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_api_cadastrodocumentodigitalizado_processar
    {
        public string nomearquivo { get; set; }
        public string conteudoarquivo { get; set; }
        public string observacao { get; set; }
        public string tipoarquivo { get; set; }
    }
}
