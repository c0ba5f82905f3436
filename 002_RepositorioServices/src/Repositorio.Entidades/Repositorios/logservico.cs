/*
 * Maps one log entry to manutencao.logservico. The Table attribute fixes both the table name and
 * the schema, so renaming the class does not change the mapping.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Log dos serviços (LogIncluir).
    /// </summary>
    [Table("logservico", Schema = "manutencao")]
    public class logservico
    {
        /// <summary>
        /// Single-column key. It is a non-nullable long, so an unsaved instance holds 0 until a
        /// value is assigned.
        /// </summary>
        [Key]
        public long sequencia { get; set; }
        public int codigoservico { get; set; }
        /// <summary>
        /// datahora is required and holds DateTime.MinValue if never set.
        /// </summary>
        public DateTime datahora { get; set; }
        public int tipolog { get; set; }
        public string rotina { get; set; }
        public string mensagem { get; set; }
        public string contexto { get; set; }
        /// <summary>
        /// Every column from tipodocumento down is nullable, so an entry can be logged without
        /// naming any document.
        /// </summary>
        public int? tipodocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public long? numerosequencia { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public DateTime? dtemissao { get; set; }
        public string chaveacesso { get; set; }
        public string computador { get; set; }
        public long? seq_gerardocumentoautomatico { get; set; }
    }
}
