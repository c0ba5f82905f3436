/*
 * Maps one crt row, keyed by the int sequencia alone, tying it to its grupo, empresa, filial and
 * unidade and carrying an int inclusion type plus nullable user codes and emission date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class crt
    {
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadorsequencia { get; set; }
        public int? codigousuario { get; set; }
        public int? usuarioemissor { get; set; }
        public int tipoinclusao { get; set; }
        public DateTime? dtemissao { get; set; }
    }
}
