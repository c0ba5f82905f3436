/*
 * Return message kind; Resultado is 0, so an unset MensagemRetorno.tipo reads as Resultado.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoMensagemRetorno
    {
        Resultado = 0,
        Descricao = 1
    }
}
