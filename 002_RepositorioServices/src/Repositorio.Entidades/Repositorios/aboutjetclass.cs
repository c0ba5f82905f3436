/*
 * Holds system-wide settings: web service URLs, integration login and token, the parts of the
 * system version, and the date of the last licence check.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class aboutjetclass
    {
        /// <summary>
        /// The URL string is the entity key, so changing it gives the model a different row; with
        /// no Table attribute, the table name comes from the context's conventions.
        /// </summary>
        [Key]
        public string urlwsimpressao { get; set; }
        public long? idclientepraxiointegra { get; set; }
        public string usuarioavawsintegracao { get; set; }
        public string senhaavawsintegracao { get; set; }
        /// <summary>
        /// Version, release and subrelease are kept as separate strings rather than as one version
        /// value.
        /// </summary>
        public string versaosistema { get; set; }
        public string releasesistema { get; set; }
        public string subreleasesistema { get; set; }
        public string lcpmanager_url { get; set; }
        public string lcpmanager_integrationkey { get; set; }
        public string urlwspraxiointegra { get; set; }
        public DateTime? dtconsultapraxiointegralicenca { get; set; }
        public string tokenpraxiointegra { get; set; }
    }
}
