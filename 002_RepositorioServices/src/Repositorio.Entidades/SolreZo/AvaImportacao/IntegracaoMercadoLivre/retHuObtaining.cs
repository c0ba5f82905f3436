using System;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre
{
    public class retHuObtaining
    {
        public string channel { get; set; }
        public string facility_id { get; set; }
        public DateTime? date_shipped { get; set; }
        public string details { get; set; }
    }
}
