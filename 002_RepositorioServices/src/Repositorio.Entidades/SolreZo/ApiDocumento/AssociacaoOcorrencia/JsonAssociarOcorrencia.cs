/*
 * Request body tying codigoocorrenciainterna to chaveacessocte and chaveacessonfe, with a date
 * string, a file name and content, and free text.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoOcorrencia
{
    public class JsonAssociarOcorrencia
    {
        public string chaveacessocte { get; set; }
        public string chaveacessonfe { get; set; }
        public int codigoocorrenciainterna { get; set; }
        public string dataocorrencia { get; set; }
        public string nomearquivo { get; set; }
        public string conteudoarquivo { get; set; }
        /// <summary>
        /// Nullable, so null means no codigomotivo was given rather than 0.
        /// </summary>
        public int? codigomotivo { get; set; }
        public string recebedor { get; set; }
        public string observacao { get; set; }
    }
}
