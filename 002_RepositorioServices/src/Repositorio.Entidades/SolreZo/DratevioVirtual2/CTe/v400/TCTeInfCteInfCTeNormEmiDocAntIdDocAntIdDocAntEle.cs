namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle
    {
        public string chCTe { get; set; }
    }
}
