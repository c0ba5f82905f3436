using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Versões enviadas do arquivo de um relatório.
    /// </summary>
    public class relatorio_upload
    {
        [Key]
        public long id { get; set; }
        public long idrelatorio { get; set; }
        public byte[] conteudoarquivo { get; set; }
        public string query { get; set; }
    }
}
