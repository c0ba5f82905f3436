/*
 * Flat record for one export run, holding report and upload ids, schedule, destination and status
 * ids, company keys and file settings. It also holds an alternative ODBC connection and the
 * e-mail, directory, FTP and web-service destination settings, beside an error flag and messages.
 * It only stores values: nullable members can be absent, and non-nullable ones read 0, false or
 * null when never assigned.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_exportacaodocumento_retornar_horarioexecucao
    {
        /// <summary>
        /// regerar is an int, not a bool, so readers compare it to a number and this class sets no
        /// meaning for it.
        /// </summary>
        public int regerar { get; set; }
        /// <summary>
        /// The schedule, destination and status ids are nullable, but idrelatorio and
        /// idrelatorioupload are not, so they read 0 when never assigned.
        /// </summary>
        public long? idexportacaodocumentodestinohorariostatus { get; set; }
        public long idrelatorio { get; set; }
        public long idrelatorioupload { get; set; }
        public long? idexportacaodocumentodestino { get; set; }
        public long? idexportacaodocumentohorario { get; set; }
        public DateTime? datahoraexecucao { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? sequenciacliente { get; set; }
        public int? sequenciaarquivo { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public int? sequenciainicialcliente { get; set; }
        public long idexportacaodocumento { get; set; }
        public string nomearquivo { get; set; }
        public int geraedi { get; set; }
        public int? usuarioinclusao { get; set; }
        public string tipoarquivo { get; set; }
        /// <summary>
        /// Every alternative connection setting is a string, the port included, so nothing here
        /// checks that the port is numeric.
        /// </summary>
        public string odbcalternativonome { get; set; }
        public string odbcalternativoporta { get; set; }
        public string odbcalternativonomedatabase { get; set; }
        public string odbcalternativousuario { get; set; }
        public string odbcalternativosenha { get; set; }
        public string nomerelatorio { get; set; }
        public bool erro { get; set; }
        public int? tipoexportacao { get; set; }
        public string descricao { get; set; }
        /// <summary>
        /// tipodestino is a non-nullable int that reads 0 when unset, and this class does not
        /// choose which group of destination fields applies.
        /// </summary>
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
        /// The FTP port is a string, while the connection type is an int and the SSL switch is a
        /// nullable int.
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
        public string wssenha { get; set; }
        /// <summary>
        /// The certificate is referenced by a nullable id, not held as bytes.
        /// </summary>
        public long? wsidarquivobinariocertificado { get; set; }
        public string wssenhacertificado { get; set; }
        public string wscodigoidentificadorcertificado { get; set; }
        public int? wsmetodoenvio { get; set; }
        public int? wstipoconteudo { get; set; }
        public int? wstipoconteudoretorno { get; set; }
        public int? wstipoclient { get; set; }
        public int? wstipoautenticacao { get; set; }
        /// <summary>
        /// mensagem and exceptioncontext pair with erro above, so one object carries both the data
        /// and the outcome.
        /// </summary>
        public string mensagem { get; set; }
        public string exceptioncontext { get; set; }
    }
}
