namespace Repositorio.Entidades.Enumeracoes
{
    public class IntegracaoMercadoLivre
    {
    }
}
