/*
 * Request method choice. The default value 0 is put.
 */
namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public enum TipoWS
    {
        put = 0,
        post = 1,
        get = 2
    }
}
