/*
 * Result for one installment: the same five-part key as envParcela, with its own error flag,
 * message and situacaoenvio text.
 */
namespace Repositorio.Entidades.SolreZo.PEF
{
    public class retParcela
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int sequencia { get; set; }
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string situacaoenvio { get; set; }
    }
}
