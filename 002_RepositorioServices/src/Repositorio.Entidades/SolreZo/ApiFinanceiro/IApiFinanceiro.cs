namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public interface IApiFinanceiro
    {
    }
}
