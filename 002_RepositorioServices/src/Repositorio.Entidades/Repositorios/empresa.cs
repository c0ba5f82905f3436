/*
 * Maps a company keyed by grupo then codigo, with its name and CNPJ and an int active flag. The
 * flag's only named value is enumAtivoInativo.Ativo, which is 1.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Empresas de cada grupo econômico.
    /// </summary>
    public class empresa
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int codigo { get; set; }
        public string nome { get; set; }
        public string cnpj { get; set; }
        /// <summary>
        /// Compare this with enumAtivoInativo.Ativo; no other value is named here.
        /// </summary>
        public int ativoinativo { get; set; }

        /// <summary>
        /// Valores de ativoinativo.
        /// </summary>
        public static class enumAtivoInativo
        {
            public const int Ativo = 1;
        }
    }
}
