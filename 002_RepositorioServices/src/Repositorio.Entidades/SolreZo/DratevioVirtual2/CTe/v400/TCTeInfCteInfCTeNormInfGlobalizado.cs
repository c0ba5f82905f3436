namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfGlobalizado
    {
        public string xObs { get; set; }
    }
}
