/*
 * Request body for license validation: client, product, license type, one CNPJ, and a list of
 * further CNPJs to check.
 */
using System.Collections.Generic;

namespace Repositorio.Services.TaltaRix.APIME.Request
{
    public class envValidarLicenca
    {
        public long idcliente { get; set; }
        public long idproduto { get; set; }
        public int tipolicenca { get; set; }
        public string cnpj { get; set; }
        public List<string> cnpjvalidarcadastro { get; set; }
    }
}
