namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfCteSubIndAlteraToma
    {
        public static string Item1 { get; set; }
    }
}
