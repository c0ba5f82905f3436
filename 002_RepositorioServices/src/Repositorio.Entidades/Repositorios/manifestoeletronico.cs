/*
 * Holds one row keyed by seven columns from grupo down to numero. It carries chaveacessomdfe,
 * placa, user fields, an encerrarautomaticamente flag and the dtinc, dtencerramento and
 * dtcancelamento dates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class manifestoeletronico
    {
        /// <summary>
        /// The key runs grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, and a
        /// key lookup must pass values in that order, e.g. (1, 2, 3, 4, 0, 1, 100).
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [Key, Column(Order = 3)]
        public int unidade { get; set; }
        [Key, Column(Order = 4)]
        public int diferenciadornumero { get; set; }
        [Key, Column(Order = 5)]
        public int serie { get; set; }
        [Key, Column(Order = 6)]
        public int numero { get; set; }
        public string chaveacessomdfe { get; set; }
        /// <summary>
        /// codigousuario is long while usuarioemissor is a nullable int, so a value moved between
        /// them needs a conversion.
        /// </summary>
        public long codigousuario { get; set; }
        public int tipoinclusao { get; set; }
        public int? usuarioemissor { get; set; }
        public int? tipodocumento { get; set; }
        public string placa { get; set; }
        public int encerrarautomaticamente { get; set; }
        /// <summary>
        /// dtencerramento and dtcancelamento stay null until set. dtinc is required and holds
        /// DateTime.MinValue if unset.
        /// </summary>
        public DateTime? dtencerramento { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtcancelamento { get; set; }
    }
}
