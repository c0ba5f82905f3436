/*
 * Maps an EDI export setup keyed by grupo, empresa and sequencia. It holds the report and file
 * names and the export directory, an optional alternate ODBC connection, e-mail addresses and
 * text, and an FTP destination with its credentials.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class ediautomatico
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int sequencia { get; set; }
        public int tipo { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public string nomerelatorio { get; set; }
        public string nomearquivo { get; set; }
        public string diretorioexportacao { get; set; }
        public int? sequenciainicialcliente { get; set; }
        public string nomeodbcalternativo { get; set; }
        public string nomedatabasealternativo { get; set; }
        public string usuarioodbcalternativo { get; set; }
        public string senhaodbcalternativo { get; set; }
        public string emaildestinatario { get; set; }
        public string emailretorno { get; set; }
        public string assuntoemail { get; set; }
        public string textoemail { get; set; }
        public string servidorftpdestinatario { get; set; }
        public string usuarioftpdestinatario { get; set; }
        public string senhaftpdestinatario { get; set; }
        /// <summary>
        /// eliminararquivoaposenvio is an int flag, not a bool, and no named values for it are
        /// defined here.
        /// </summary>
        public int eliminararquivoaposenvio { get; set; }
    }
}
