/*
 * Key of one installment: grupo, empresa, filial, unidade and sequencia, all integers.
 */
namespace Repositorio.Entidades.SolreZo.PEF
{
    public class envParcela
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int sequencia { get; set; }
    }
}
