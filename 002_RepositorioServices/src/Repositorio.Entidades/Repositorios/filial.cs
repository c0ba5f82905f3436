/*
 * Maps a filial row identified by the composite key grupo, empresa, codigo, with its cnpj,
 * ativoinativo, pais, uf and matriz columns; enumAtivoInativo holds the two codes used for
 * ativoinativo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class filial
    {
        /// <summary>
        /// The Order values 0 to 2 set the key part order to grupo, empresa, codigo.
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int codigo { get; set; }
        public string cnpj { get; set; }
        public int ativoinativo { get; set; }
        public string pais { get; set; }
        public string uf { get; set; }
        public int matriz { get; set; }

        /// <summary>
        /// Valores de ativoinativo.
        /// </summary>
        public static class enumAtivoInativo
        {
            /// <summary>
            /// Only these two codes are defined, so any other stored number matches neither
            /// constant.
            /// </summary>
            public const int Ativo = 1;
            public const int Inativo = 2;
        }
    }
}
