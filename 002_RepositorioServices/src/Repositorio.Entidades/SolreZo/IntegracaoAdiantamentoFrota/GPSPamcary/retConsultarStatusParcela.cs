/*
 * Reply to an instalment status query, keeping only a description text.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class retConsultarStatusParcela
    {
        public string descricao { get; set; }
    }
}
