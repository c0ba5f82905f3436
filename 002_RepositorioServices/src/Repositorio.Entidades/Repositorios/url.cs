using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class url
    {
        [Key]
        public long idcadastrointegracao { get; set; }
        public int tipo { get; set; }
        [NotMapped]
        public Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma.Ambiente ambiente { get; set; }
        public string urlws { get; set; }
    }
}
