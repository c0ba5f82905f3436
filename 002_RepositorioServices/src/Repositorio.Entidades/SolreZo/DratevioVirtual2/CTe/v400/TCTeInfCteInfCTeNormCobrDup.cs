/*
 * Maps one dup installment; the due date and amount are strings, written exactly as the caller
 * formats them.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Duplicata (dup).
    /// </summary>
    public class TCTeInfCteInfCTeNormCobrDup
    {
        public string nDup { get; set; }
        public string dVenc { get; set; }
        public string vDup { get; set; }
    }
}
