/*
 * Holds one pending file export keyed by id. It names the source document and the e-mail fields, a
 * diretorioexportacao, the FTP connection fields, packaging flags and a nullable
 * idexportacaoarquivo link.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class preexportacaoarquivo
    {
        [Key]
        public long id { get; set; }
        /// <summary>
        /// situacao is an int code. dtinc and dtalt are required dates, so a new instance holds
        /// DateTime.MinValue in both until set.
        /// </summary>
        public int situacao { get; set; }
        public DateTime dtinc { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int tipodocumento { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        /// <summary>
        /// numerosequencia and dtemissao are nullable, so the document reference can be partial.
        /// </summary>
        public long? numerosequencia { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public DateTime? dtemissao { get; set; }
        public int usuarioinclusao { get; set; }
        public string emailassunto { get; set; }
        public string descricao { get; set; }
        /// <summary>
        /// tipoenvio is an int code. The e-mail, directory and FTP columns sit side by side, so one
        /// row can hold settings for several delivery modes.
        /// </summary>
        public int tipoenvio { get; set; }
        public string emaildestinatario { get; set; }
        public string emailretorno { get; set; }
        public string emailconteudo { get; set; }
        public string emailcopiaoculta { get; set; }
        public string emailcopia { get; set; }
        /// <summary>
        /// enviarurl, agruparpdf and compactar are int flags, not bool.
        /// </summary>
        public int enviarurl { get; set; }
        public string diretorioexportacao { get; set; }
        public string ftpservidor { get; set; }
        public string ftpcaminhopasta { get; set; }
        /// <summary>
        /// ftpporta is a string, so a port must be parsed before use, e.g. "21" to 21.
        /// </summary>
        public string ftpporta { get; set; }
        public string ftptipoconexao { get; set; }
        public string ftpusuario { get; set; }
        public string ftpsenha { get; set; }
        public int agruparpdf { get; set; }
        public int compactar { get; set; }
        public string identificadordownload { get; set; }
        /// <summary>
        /// idexportacaoarquivo is nullable, so a row may point at no export file.
        /// </summary>
        public long? idexportacaoarquivo { get; set; }
        public DateTime dtalt { get; set; }
    }
}
