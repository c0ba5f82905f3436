/*
 * Delivery settings for one export record. It holds the grupo-to-unidade key, id, parent register
 * and send type, plus connection settings for FTP, web service and email and an export directory.
 * All three channels' fields sit in the same row.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_exportacaoarquivo_buscaregistro_tipoenvio
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public long id { get; set; }
        public int tipoenvio { get; set; }
        public string ftpservidor { get; set; }
        public string ftpusuario { get; set; }
        public string ftpsenha { get; set; }
        /// <summary>
        /// The FTP port is kept as a string, not a number.
        /// </summary>
        public string ftpporta { get; set; }
        public string ftpcaminhopasta { get; set; }
        /// <summary>
        /// ftptipoconexao, like ftphabilitarssl, is nullable, so an unset value reads as null
        /// rather than 0.
        /// </summary>
        public int? ftptipoconexao { get; set; }
        public int registropai { get; set; }
        public string wsurlenvio { get; set; }
        public int wstipoconteudo { get; set; }
        /// <summary>
        /// Typed as Repositorio.Util.HttpVerb, so the stored value has to map to one of that enum's
        /// members.
        /// </summary>
        public Repositorio.Util.HttpVerb wsmetodoenvio { get; set; }
        public string wsresourseenvio { get; set; }
        public int wstipoautenticacao { get; set; }
        public string wssenha { get; set; }
        public string wsusuario { get; set; }
        /// <summary>
        /// The client certificate is referenced by a binary-file id, null when none is set, with
        /// its password stored beside it.
        /// </summary>
        public long? wsidarquivobinariocertificado { get; set; }
        public string wssenhacertificado { get; set; }
        public int wstipoclient { get; set; }
        public string emaildestinatario { get; set; }
        public string emailassunto { get; set; }
        public int emailenviaurlanexo { get; set; }
        public int obrigatorioanexoemail { get; set; }
        public string emailconteudo { get; set; }
        public int emailtipo { get; set; }
        public string emailcopia { get; set; }
        public string emailcopiaoculta { get; set; }
        public string emailretorno { get; set; }
        public int? ftphabilitarssl { get; set; }
        public string ftpmodocriptografia { get; set; }
        public string diretorioexportacao { get; set; }
    }
}
