/*
 * Result of the automatic CT-e apportioning. It holds error and rollback flags, a message, the
 * document key with a nullable serie, and the log type and document type.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_cte_automatico_ratear
    {
        public bool erro { get; set; }
        public bool efetuarrollback { get; set; }
        public string mensagem { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public long numero { get; set; }
        public int tipolog { get; set; }
        public int tipodocumento { get; set; }
    }
}
