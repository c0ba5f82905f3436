namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota
{
    public enum Administradora
    {
        GPSPamcary = 0,
        Target = 1,
        Extratta = 2
    }
}
