namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CT-e complementado (infCteComp).
    /// </summary>
    public class TCTeInfCteInfCteComp
    {
        public string chCTe { get; set; }
    }
}
