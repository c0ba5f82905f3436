/*
 * Maps one export file record keyed by a long id. It holds nullable company placement and document
 * number parts, send state, attempt count and int flags, plus settings for e-mail, directory or
 * FTP, and web service delivery. All these settings sit side by side on the same row.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaoarquivo
    {
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public int? situacao { get; set; }
        public string emailidmensagem { get; set; }
        public DateTime? dtenvio { get; set; }
        /// <summary>
        /// numerotentativaenvio is a nullable long, so null and zero attempts are distinct values.
        /// </summary>
        public long? numerotentativaenvio { get; set; }
        [Key]
        public long id { get; set; }
        public int tipoenvio { get; set; }
        public int? usuarioinclusao { get; set; }
        public int? tipodocumento { get; set; }
        public DateTime? dtemissao { get; set; }
        public long? numerosequencia { get; set; }
        public string descricao { get; set; }
        public int bloqueado { get; set; }
        public int envioarquivook { get; set; }
        public int wstipoclient { get; set; }
        /// <summary>
        /// dtinc and dtalt are non-nullable, unlike dtenvio and dtemissao.
        /// </summary>
        public DateTime dtinc { get; set; }
        public string emaildestinatario { get; set; }
        public string emailretorno { get; set; }
        public string emailassunto { get; set; }
        public string emailconteudo { get; set; }
        public int emailtipo { get; set; }
        public string emailcopiaoculta { get; set; }
        public string emailcopia { get; set; }
        public int emailenviaurlanexo { get; set; }
        public DateTime dtalt { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public string diretorioexportacao { get; set; }
        public string ftpservidor { get; set; }
        public string ftpcaminhopasta { get; set; }
        /// <summary>
        /// ftpporta is stored as a string, while ftptipoconexao is an int.
        /// </summary>
        public string ftpporta { get; set; }
        public int ftptipoconexao { get; set; }
        public string ftpusuario { get; set; }
        public string ftpsenha { get; set; }
        public long? idcadastrointegracao { get; set; }
        public string wssenha { get; set; }
        public int? ftphabilitarssl { get; set; }
        public string ftpmodocriptografia { get; set; }
        public string wsurlenvio { get; set; }
        public string wsresourseenvio { get; set; }
        public string wsusuario { get; set; }
        /// <summary>
        /// This nullable long id for the web service certificate is used with wssenhacertificado
        /// and wscodigoidentificadorcertificado.
        /// </summary>
        public long? wsidarquivobinariocertificado { get; set; }
        public string wssenhacertificado { get; set; }
        public string wscodigoidentificadorcertificado { get; set; }
        public int? wsmetodoenvio { get; set; }
        public int? wstipoconteudo { get; set; }
        public int? wstipoconteudoretorno { get; set; }
        public int wstipoautenticacao { get; set; }
    }
}
