/*
 * Result of a lot lookup: an error flag and message, then the lot number, grupo, empresa, UF and
 * document type, with every numeric field nullable.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_documentoeletronicolote_buscarlote
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public long? numerolote { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public string uf { get; set; }
        public int? tipodocumento { get; set; }
    }
}
