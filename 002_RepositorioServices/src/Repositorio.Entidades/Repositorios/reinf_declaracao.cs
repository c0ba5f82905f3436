/*
 * Entity keyed by idreinfdeclaracao, with grupo, empresa, versao, situacao, a
 * qtdtentativatransmissao count and usuarioinclusao.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class reinf_declaracao
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int qtdtentativatransmissao { get; set; }
        [Key]
        public long idreinfdeclaracao { get; set; }
        public int versao { get; set; }
        public int situacao { get; set; }
        public long usuarioinclusao { get; set; }
        /// <summary>
        /// Grupo and Empresa differ from grupo and empresa only by case. NotMapped keeps them out
        /// of the table, so their values are never saved or loaded.
        /// </summary>
        [NotMapped]
        public int Grupo { get; set; }
        [NotMapped]
        public int Empresa { get; set; }
    }
}
