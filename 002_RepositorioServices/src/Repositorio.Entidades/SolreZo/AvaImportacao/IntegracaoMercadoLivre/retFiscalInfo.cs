using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre
{
    /// <summary>
    /// Informações fiscais de um despacho ou envio (fiscal-info): uma nota (invoice) ou um CT-e (tax) por item,
    /// em páginas (_links.next).
    /// </summary>
    public class retFiscalInfo
    {
        public links _links { get; set; }
        public List<fiscal_data> fiscal_data { get; set; }
    }

    public class links
    {
        public string next { get; set; }
    }

    public class fiscal_data
    {
        public invoice invoice { get; set; }
        public tax tax { get; set; }
    }

    public class invoice
    {
        public string key { get; set; }
        public document document { get; set; }
    }

    public class document
    {
        public string href { get; set; }
    }

    public class tax
    {
        public string type { get; set; }
        public string cte_key { get; set; }
    }
}
