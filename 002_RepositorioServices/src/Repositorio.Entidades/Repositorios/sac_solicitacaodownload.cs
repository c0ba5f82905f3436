/*
 * Entity keyed by id, with an expiry date dtexpira, an int situacao and the bytes of the
 * downloadable file.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class sac_solicitacaodownload
    {
        [Key]
        public long id { get; set; }
        public DateTime dtexpira { get; set; }
        public int situacao { get; set; }
        public byte[] conteudoarquivodownload { get; set; }
    }
}
