/*
 * Describes one destination of an exportacaodocumento, keyed by a long id and linked by
 * idexportacaodocumento. Next to a tipodestino code, it holds settings for e-mail, a directory,
 * FTP and a web service, the last including OAuth2 token fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento_destino
    {
        public int wstipoautenticacao { get; set; }
        /// <summary>
        /// wstokenvalidade is a non-nullable DateTime, so it can't be null and an unset value reads
        /// as DateTime.MinValue.
        /// </summary>
        public DateTime wstokenvalidade { get; set; }
        /// <summary>
        /// wsoauth2granttype is an int code, and the OAuth2 URL, client id, secret and scope
        /// strings go with it.
        /// </summary>
        public int wsoauth2granttype { get; set; }
        public string wsoauth2accesstokenurl { get; set; }
        public string wsoauth2clientid { get; set; }
        public string wsoauth2clientsecret { get; set; }
        public string wsoauth2scope { get; set; }
        public string wssenha { get; set; }
        [Key]
        public long id { get; set; }
        public long idexportacaodocumento { get; set; }
        public int tipodestino { get; set; }
        public string emailassunto { get; set; }
        public string emailtexto { get; set; }
        public int emailmodoenvioanexo { get; set; }
        public string emaildestinatario { get; set; }
        public string emailretorno { get; set; }
        public string diretoriodestino { get; set; }
        public string ftpservidor { get; set; }
        public string ftpcaminhopasta { get; set; }
        /// <summary>
        /// ftpporta is a string, as in exportacaoarquivo.
        /// </summary>
        public string ftpporta { get; set; }
        public int ftptipoconexao { get; set; }
        public string ftpusuario { get; set; }
        public string ftpsenha { get; set; }
        public int? ftphabilitarssl { get; set; }
        public string ftpmodocriptografia { get; set; }
        public string wsurlenvio { get; set; }
        public string wsresourseenvio { get; set; }
        public string wsusuario { get; set; }
        public long? wsidarquivobinariocertificado { get; set; }
        public string wssenhacertificado { get; set; }
        public string wscodigoidentificadorcertificado { get; set; }
        public int? wsmetodoenvio { get; set; }
        public int? wstipoconteudo { get; set; }
        public int? wstipoconteudoretorno { get; set; }
        /// <summary>
        /// wstipoclient is nullable here but a required int in exportacaoarquivo.
        /// </summary>
        public int? wstipoclient { get; set; }
        public int ativoinativo { get; set; }
    }
}
