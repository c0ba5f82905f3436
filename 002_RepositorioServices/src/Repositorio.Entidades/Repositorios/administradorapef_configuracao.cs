/*
 * Holds PEF administrator settings for a group, company and code: the emission environment, the
 * web service login, a certificate serial number and the time of the last financial transaction
 * query.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class administradorapef_configuracao
    {
        /// <summary>
        /// Three-part key in the order grupo, empresa, codigo; key lookups must pass their values
        /// in this order.
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int codigo { get; set; }
        public int ambienteemissaopef { get; set; }
        public string senhawebservice { get; set; }
        public string usuariowebservice { get; set; }
        public string numeroserialcertificadodigitalvalepedagio { get; set; }
        /// <summary>
        /// Nullable, so the value is null while no query date is stored.
        /// </summary>
        public DateTime? dtultimaconsultatransacaofinanceira { get; set; }
    }
}
