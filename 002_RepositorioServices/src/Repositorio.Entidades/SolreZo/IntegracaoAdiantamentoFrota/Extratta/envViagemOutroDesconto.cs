/*
 * A discount entry type that declares no fields, so its instances carry no data.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envViagemOutroDesconto
    {
    }
}
