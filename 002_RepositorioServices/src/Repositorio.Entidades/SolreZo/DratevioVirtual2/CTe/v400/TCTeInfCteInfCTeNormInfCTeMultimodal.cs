namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CT-e multimodal vinculado (infCTeMultimodal).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfCTeMultimodal
    {
        public string chCTeMultimodal { get; set; }
    }
}
