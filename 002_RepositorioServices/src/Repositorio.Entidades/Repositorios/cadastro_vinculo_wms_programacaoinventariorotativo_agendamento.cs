/*
 * A scheduled rotating inventory run, holding when it is due, when it was processed, whether to
 * generate the inventory, and the location and registry link it is for.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class cadastro_vinculo_wms_programacaoinventariorotativo_agendamento
    {
        [Key]
        public int sequencia { get; set; }
        public DateTime dthoraagendamento { get; set; }
        /// <summary>
        /// dtprocessamento stays null until a processing time is stored, which sets rows that are
        /// still waiting apart from handled ones.
        /// </summary>
        public DateTime? dtprocessamento { get; set; }
        public int gerarinventario { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string cnpjcpfcodigo { get; set; }
        /// <summary>
        /// vinculo is a string here, while cadastro_vinculo keeps it as an int.
        /// </summary>
        public string vinculo { get; set; }
        public string diferenciadorsequencia { get; set; }
        public string sequenciaagendamento { get; set; }
    }
}
