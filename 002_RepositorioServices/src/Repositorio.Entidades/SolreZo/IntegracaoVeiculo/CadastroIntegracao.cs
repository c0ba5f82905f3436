namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo
{
    public class CadastroIntegracao
    {
    }
}
