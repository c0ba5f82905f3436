using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class importacaoedi_campo_tabela_valor
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        public long idimportacaoedicampotabela { get; set; }
        public string valorarquivo { get; set; }
        public string valorgravar { get; set; }
    }
}
