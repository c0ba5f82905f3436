/*
 * Data nested as RetornoMotorista.habilitacao, with numeric identifiers as longs, issuing place as
 * strings and three nullable dates.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class Habilitacao
    {
        /// <summary>
        /// Each long reads 0 when unset, so a real 0 cannot be told apart from a missing number.
        /// </summary>
        public long numerocarteira { get; set; }
        public long numerorenach { get; set; }
        public long codigoseguranca { get; set; }
        public long numeroregistro { get; set; }
        public string categoria { get; set; }
        public string orgaoemissor { get; set; }
        public string pais { get; set; }
        public string uf { get; set; }
        public string cidade { get; set; }
        public DateTime? dataemissao { get; set; }
        public DateTime? dataemissaoprimeiracarteirahabilitacao { get; set; }
        public DateTime? datavencimento { get; set; }
        public long numerocelularmotoristaempresa { get; set; }
    }
}
