using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Serviços cadastrados (cada serviço Windows e a API registram-se pelo código).
    /// </summary>
    [Table("gerenciamentoservico", Schema = "manutencao")]
    public class gerenciamentoservico
    {
        [Key]
        public int codigoservico { get; set; }
        public string nome { get; set; }
        public string descricao { get; set; }
        public string versao { get; set; }
        public string sistemaoperacional { get; set; }
        public DateTime? dtultimaexecucao { get; set; }
    }
}
