using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class importacaoedi_quebra
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        public int editipo { get; set; }
        public long idimportacaoedi { get; set; }
        public int ordem { get; set; }
        public string editipo_registro { get; set; }
        public string tabelanome { get; set; }
    }
}
