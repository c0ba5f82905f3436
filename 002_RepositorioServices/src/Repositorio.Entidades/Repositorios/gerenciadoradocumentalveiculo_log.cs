/*
 * Logs a mensagem with the jsonenvio and jsonretorno text for a placa and codigorenavam, keyed by
 * grupo, empresa and the string codigo.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciadoradocumentalveiculo_log
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        /// <summary>
        /// codigo is a string key part, so equality follows text rules: "10" and "010" are
        /// different keys.
        /// </summary>
        [Key, Column(Order = 2)]
        public string codigo { get; set; }
        public int origem { get; set; }
        public string placa { get; set; }
        public string codigorenavam { get; set; }
        public string mensagem { get; set; }
        public DateTime dtinc { get; set; }
        public string jsonenvio { get; set; }
        public string jsonretorno { get; set; }
    }
}
