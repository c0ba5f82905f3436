using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre
{
    public class retFiscalInfo
    {
        public string _links { get; set; }
        public List<Repositorio.Entidades.Repositorios.fiscal_data> fiscal_data { get; set; }
    }
}
