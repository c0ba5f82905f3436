namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap
    {
        public TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPapTpDoc tpDoc { get; set; }
        public int serie { get; set; }
        public string subser { get; set; }
        public string nDoc { get; set; }
        public string dEmi { get; set; }
    }
}
