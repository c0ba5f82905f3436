/*
 * Stores named parameters keyed by grupo, empresa, sequencia, sequenciaprogramacao and
 * nomeparametro, so each name appears once per programacao entry.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class ediautomatico_programacao_parametro
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int sequencia { get; set; }
        [Key, Column(Order = 3)]
        public int sequenciaprogramacao { get; set; }
        [Key, Column(Order = 4)]
        public string nomeparametro { get; set; }
        public int? tipo { get; set; }
        public string valorparametro { get; set; }
        /// <summary>
        /// tipodata, quantidadedias and mascaradata hold a date kind, a day count and a format mask
        /// that go with the value.
        /// </summary>
        public int tipodata { get; set; }
        public int quantidadedias { get; set; }
        public string mascaradata { get; set; }
    }
}
