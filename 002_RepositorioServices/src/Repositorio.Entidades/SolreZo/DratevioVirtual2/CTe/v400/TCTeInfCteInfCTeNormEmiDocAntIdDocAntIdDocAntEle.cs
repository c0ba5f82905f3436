namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Documento de transporte anterior eletrônico (idDocAntEle).
    /// </summary>
    public class TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle
    {
        public string chCTe { get; set; }
    }
}
