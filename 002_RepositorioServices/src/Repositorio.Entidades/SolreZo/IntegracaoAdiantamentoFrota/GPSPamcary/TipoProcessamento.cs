/*
 * Operation kinds numbered from 0, so an unset value reads as ConsultaStatusParcela.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoProcessamento
    {
        ConsultaStatusParcela = 0,
        IntegrarViagem = 1,
        AlterarStatusParcela = 2,
        PagarParcela = 3
    }
}
