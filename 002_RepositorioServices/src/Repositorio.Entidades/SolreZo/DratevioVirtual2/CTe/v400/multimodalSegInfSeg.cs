/*
 * Insurer name and CNPJ inside the multimodal insurance block.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Seguradora (infSeg).
    /// </summary>
    public class multimodalSegInfSeg
    {
        public string xSeg { get; set; }
        public string CNPJ { get; set; }
    }
}
