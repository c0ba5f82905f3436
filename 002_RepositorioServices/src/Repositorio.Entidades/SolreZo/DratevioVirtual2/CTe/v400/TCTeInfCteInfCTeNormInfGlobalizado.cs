namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CT-e globalizado (infGlobalizado).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfGlobalizado
    {
        public string xObs { get; set; }
    }
}
