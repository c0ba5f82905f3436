/*
 * Processing kinds numbered 0 to 8. The default 0 is Novo, so an unset value reads as new.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public enum TipoProcessamento
    {
        Novo = 0,
        Alterar = 1,
        ManutencaoMotorista = 2,
        ManutencaoFilial = 3,
        ManutencaoVeiculo = 4,
        VincularCartao = 5,
        ConsultarPagamento = 6,
        ImportarCliente = 7,
        IntegrarViagem = 8
    }
}
