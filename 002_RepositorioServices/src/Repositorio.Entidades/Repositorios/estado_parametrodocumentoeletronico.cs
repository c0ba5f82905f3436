/*
 * Gives the production and homologation web service URLs for each country, state, document type,
 * service and layout version. Together these five fields form the key in that order, so each new
 * layout version needs its own row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class estado_parametrodocumentoeletronico
    {
        [Key, Column(Order = 0)]
        public string pais { get; set; }
        [Key, Column(Order = 1)]
        public string sigla { get; set; }
        [Key, Column(Order = 2)]
        public int tipodocumento { get; set; }
        [Key, Column(Order = 3)]
        public int servicodocumentoeletronico { get; set; }
        [Key, Column(Order = 4)]
        public string versaolayout { get; set; }
        public string urlwebservicedocumentoeletronicoproducao { get; set; }
        public string urlwebservicedocumentoeletronicohomologacao { get; set; }
    }
}
