using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class importacaoedi_campo_tabela
    {
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int editipo { get; set; }
        public long idimportacaoedi { get; set; }
        public string editipo_registro { get; set; }
        public string sequenciacampo { get; set; }
        public int? ordemquebra { get; set; }
        public string valor { get; set; }
        public string camponome { get; set; }
        [NotMapped]
        public Repositorio.Entidades.Helpers.Enums.EdiImportacao.TipoOperacao tipooperacao { get; set; }
        public string removercaracteres { get; set; }
        public int utilizarquebraespecifica { get; set; }
    }
}
