namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Previsão do fluxo da carga (fluxo).
    /// </summary>
    public class TCTeInfCteComplFluxo
    {

    }
}
