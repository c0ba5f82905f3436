using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciamentotemperatura
    {
        [Key, Column(Order = 0)]
        public string grupo { get; set; }
        [Key, Column(Order = 1)]
        public string empresa { get; set; }
        public string numerogerenciamentotemperatura { get; set; }
        [NotMapped]
        public object id { get; set; }
        public DateTime dtencerramentoviagem { get; set; }
        [NotMapped]
        public object situacao { get; set; }
        public DateTime dtalt { get; set; }
        public DateTime dtautorizacao { get; set; }
        public int idgerenciadoratemperatura { get; set; }
        public int qtdtentativatransmissao { get; set; }
    }
}
