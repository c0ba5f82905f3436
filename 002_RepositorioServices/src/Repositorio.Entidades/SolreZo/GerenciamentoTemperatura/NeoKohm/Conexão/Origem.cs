/*
 * Origin city and state of a load.
 */
namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class Origem
    {
        public string cidade { get; set; }
        public string uf { get; set; }
    }
}
