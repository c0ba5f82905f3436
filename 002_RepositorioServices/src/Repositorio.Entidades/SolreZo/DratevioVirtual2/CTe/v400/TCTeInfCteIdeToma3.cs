namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Tomador do serviço entre os participantes (toma3).
    /// </summary>
    public class TCTeInfCteIdeToma3
    {
        public TCTeInfCteIdeToma3Toma toma { get; set; }
    }
}
