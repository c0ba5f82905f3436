namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Observação de interesse do fisco (ObsFisco).
    /// </summary>
    public class TCTeInfCteComplObsFisco
    {

    }
}
