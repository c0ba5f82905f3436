/*
 * Request for an available license: the client id, the query date as text, and a list of CNPJ
 * strings to validate.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.TelnetoIntegra.Licenca
{
    public class envRetornarLicencaDisponivel
    {
        public long idcliente { get; set; }
        public string dtconsulta { get; set; }
        public List<string> cnpjvalidarcadastro { get; set; }
    }
}
