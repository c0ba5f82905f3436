/*
 * Holds a token tied to one produtodistribuicao row through idproddist, with situacao, validade
 * and an optional grupo, empresa and filial scope.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class produtodistribuicao_licenca
    {
        [Key]
        public long id { get; set; }
        public int idproddist { get; set; }
        /// <summary>
        /// filial, grupo and empresa are nullable, so a row can leave any scope level unset.
        /// </summary>
        public int? filial { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public string token { get; set; }
        public int situacao { get; set; }
        /// <summary>
        /// validade, dtinc and dtalt are required and hold DateTime.MinValue until set.
        /// </summary>
        public DateTime validade { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime dtalt { get; set; }
    }
}
