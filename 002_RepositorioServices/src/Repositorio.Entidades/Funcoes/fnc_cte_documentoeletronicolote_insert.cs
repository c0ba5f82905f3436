/*
 * Result of inserting an electronic-document lot: an error flag and message, the lot number (null
 * when none), and the document type, grupo, empresa and UF.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_cte_documentoeletronicolote_insert
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public long? numerolote { get; set; }
        public int tipodocumento { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string uf { get; set; }
    }
}
