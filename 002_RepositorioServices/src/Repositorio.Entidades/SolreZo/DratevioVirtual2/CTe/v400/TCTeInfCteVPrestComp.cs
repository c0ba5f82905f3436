namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Componente do valor da prestação (Comp).
    /// </summary>
    public class TCTeInfCteVPrestComp
    {
        public string xNome { get; set; }
        public string vComp { get; set; }
    }
}
