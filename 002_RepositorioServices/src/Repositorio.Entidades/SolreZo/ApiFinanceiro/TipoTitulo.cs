namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public class TipoTitulo
    {
    }
}
