/*
 * Maps the emit party; unlike the other parties, CNPJ is a plain element here with no CPF
 * alternative.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Emitente (emit).
    /// </summary>
    public class TCTeInfCteEmit
    {
        public string CNPJ { get; set; }
        public string IE { get; set; }
        public string IEST { get; set; }
        public string xNome { get; set; }
        public TEndeEmi enderEmit { get; set; }
        public TCRT CRT { get; set; }
    }
}
