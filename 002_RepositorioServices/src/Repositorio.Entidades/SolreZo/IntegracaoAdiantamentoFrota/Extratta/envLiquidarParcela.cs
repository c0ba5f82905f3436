/*
 * Asks for settlement of a trip's instalments with the usual credentials, the trip's idViagem and
 * the envViagemEvento entries to settle.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envLiquidarParcela
    {
        public string CNPJAplicacao { get; set; }
        public string token { get; set; }
        public string CNPJEmpresa { get; set; }
        public long idViagem { get; set; }
        public List<envViagemEvento> viagemEventos { get; set; }
    }
}
