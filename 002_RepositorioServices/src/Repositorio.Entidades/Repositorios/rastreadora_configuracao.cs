/*
 * Holds per-grupo and per-empresa connection settings for one idrastreadora: a server type code, a
 * database host and name, a queue name and credentials.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class rastreadora_configuracao
    {
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int idrastreadora { get; set; }
        /// <summary>
        /// tiposervidorintegracao is an int code.
        /// </summary>
        public int tiposervidorintegracao { get; set; }
        public string hostbancodados { get; set; }
        public string nomebancodados { get; set; }
        public string filapositronposicao { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
    }
}
