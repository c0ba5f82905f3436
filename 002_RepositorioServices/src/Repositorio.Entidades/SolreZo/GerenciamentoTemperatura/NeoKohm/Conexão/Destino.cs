namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class Destino
    {
    }
}
