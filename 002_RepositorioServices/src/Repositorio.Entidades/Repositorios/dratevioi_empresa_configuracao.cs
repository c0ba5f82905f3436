/*
 * Holds settings for each company, keyed by grupo then empresa so there is one row per company,
 * and stores three token and key strings.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class dratevioi_empresa_configuracao
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        public string tokenacessoservico { get; set; }
        public string tokenacessoupdocs { get; set; }
        public string chaveacessosim { get; set; }
    }
}
