/*
 * A file carried in a cadastro payload, holding its name, its content as a string, a note and a
 * type.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class DocumentoDigitalizado
    {
        public string nomearquivo { get; set; }
        public string conteudoarquivo { get; set; }
        public string observacao { get; set; }
        public string tipoarquivo { get; set; }
    }
}
