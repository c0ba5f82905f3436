/*
 * Keyed by the same seven columns as manifestoeletronico, grupo through numero. It holds user
 * fields, tipoinclusao and an optional dtemissao.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class recibo
    {
        /// <summary>
        /// Key values run grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, and
        /// a key lookup must pass them in this order.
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
        /// <summary>
        /// usuarioemissor and codigousuario are nullable ints. tipoinclusao is required.
        /// </summary>
        public int? usuarioemissor { get; set; }
        public int? codigousuario { get; set; }
        public int tipoinclusao { get; set; }
        public DateTime? dtemissao { get; set; }
    }
}
