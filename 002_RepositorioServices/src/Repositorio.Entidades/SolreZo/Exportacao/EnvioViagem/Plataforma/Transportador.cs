/*
 * Carrier data for a trip: origin country, identifying document, name and code.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class Transportador
    {
        public string pais_origem { get; set; }
        public string documento_identificador { get; set; }
        public string nome { get; set; }
        public string codigo { get; set; }
    }
}
