namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Previsão de entrega (Entrega).
    /// </summary>
    public class TCTeInfCteComplEntrega
    {

    }
}
