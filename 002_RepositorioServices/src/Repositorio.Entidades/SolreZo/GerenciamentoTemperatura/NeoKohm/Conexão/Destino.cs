/*
 * Destination city and state of a load.
 */
namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class Destino
    {
        public string cidade { get; set; }
        public string uf { get; set; }
    }
}
