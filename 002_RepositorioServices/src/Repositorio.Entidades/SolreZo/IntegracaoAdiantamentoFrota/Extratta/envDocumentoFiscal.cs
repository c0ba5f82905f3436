/*
 * Fiscal document of a trip: a type code as an int, an optional id, series, number, exit weight
 * and value.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envDocumentoFiscal
    {
        public int tipoDocumento { get; set; }
        public long? idViagemDocumentoFiscal { get; set; }
        public int serie { get; set; }
        public string numeroDocumento { get; set; }
        public decimal pesoSaida { get; set; }
        public decimal valor { get; set; }
    }
}
