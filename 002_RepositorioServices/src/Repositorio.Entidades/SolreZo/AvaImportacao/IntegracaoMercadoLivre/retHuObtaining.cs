/*
 * Shapes a handling-unit reply: channel, facility, an optional shipping date, and one detail per
 * shipment with its id, tracking number, weight and status.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre
{
    /// <summary>
    /// Unidade de manuseio (handling_units/{id}) e os envios que ela leva.
    /// </summary>
    public class retHuObtaining
    {
        public string channel { get; set; }
        public string facility_id { get; set; }
        /// <summary>
        /// Nullable, so an absent or null date_shipped leaves null instead of failing.
        /// </summary>
        public DateTime? date_shipped { get; set; }
        public List<detail> details { get; set; }
    }

    public class detail
    {
        public long shipment_id { get; set; }
        public string tracking_number { get; set; }
        public double weight { get; set; }
        public string status { get; set; }
    }
}
