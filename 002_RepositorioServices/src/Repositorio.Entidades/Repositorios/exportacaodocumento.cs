/*
 * Maps a document export definition keyed by a long id. It holds company placement, description,
 * file name, report id, export type, an EDI flag, file type, client sequence numbers, a CNPJ/CPF
 * code and the including user. It also holds an alternate ODBC connection and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento
    {
        [Key]
        public long id { get; set; }
        public int sequenciaarquivo { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string descricao { get; set; }
        public string nomearquivo { get; set; }
        /// <summary>
        /// idrelatorio is required, while the client sequence fields and usuarioinclusao are
        /// nullable.
        /// </summary>
        public long idrelatorio { get; set; }
        public int tipoexportacao { get; set; }
        public int geraedi { get; set; }
        public string tipoarquivo { get; set; }
        public int? sequenciacliente { get; set; }
        public int? sequenciainicialcliente { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public int? usuarioinclusao { get; set; }
        public string odbcalternativonome { get; set; }
        public string odbcalternativoporta { get; set; }
        public string odbcalternativonomedatabase { get; set; }
        public string odbcalternativousuario { get; set; }
        public string odbcalternativosenha { get; set; }
        public int ativoinativo { get; set; }
    }
}
