using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Relatórios cadastrados (o arquivo de cada versão fica em relatorio_upload).
    /// </summary>
    public class relatorio
    {
        [Key]
        public long id { get; set; }
        public string nomerelatorio { get; set; }
        public int? tipopapelimpressora { get; set; }
        public int tipoarquivoimpressao { get; set; }
        public int orientacao { get; set; }
        public int autor { get; set; }
    }
}
