/*
 * Holds one document inside a download request identified by idsolicitacao. It keeps separate int
 * state columns and the names and contents of the xml, cancellation xml, document pdf and fatura
 * pdf. The nested enums name some of those state values, but the columns stay plain int, so code
 * compares them by casting, e.g. situacaoxml == (int)Situacaoxml.Gerado.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class sac_solicitacaodownloaddocumento
    {
        /// <summary>
        /// The key is a nullable long, so a new instance starts with a null id.
        /// </summary>
        [Key]
        public long? id { get; set; }
        /// <summary>
        /// There are four independent state columns, one per file kind, each matched by a nested
        /// enum below.
        /// </summary>
        public int situacaoxml { get; set; }
        public int situacaoxmlcancelamento { get; set; }
        public int situacaopdf { get; set; }
        public int situacaofatura { get; set; }
        public long idsolicitacao { get; set; }
        public int tipodocumento { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public long? numero { get; set; }
        public string chaveacesso { get; set; }
        public string nomearquivoxml { get; set; }
        /// <summary>
        /// The xml contents are stored as strings, while the two pdf contents are byte arrays.
        /// </summary>
        public string conteudoarquivoxml { get; set; }
        public string nomearquivoxmlcancelamento { get; set; }
        public string conteudoarquivoxmlcancelamento { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public string nomearquivopdfdocumento { get; set; }
        public byte[] conteudoarquivopdfdocumento { get; set; }
        /// <summary>
        /// The fatura columns are separate from the document columns. filialfatura and
        /// unidadefatura are non-nullable and read 0 when unset, while diferenciadornumerofatura is
        /// a string here.
        /// </summary>
        public int? sequenciafatura { get; set; }
        public int filialfatura { get; set; }
        public int unidadefatura { get; set; }
        public string diferenciadornumerofatura { get; set; }
        public long? numerofatura { get; set; }
        public string nomearquivopdffatura { get; set; }
        public byte[] conteudoarquivopdffatura { get; set; }
        public string cnpjcpfcodigopagadorfrete { get; set; }

        /// <summary>
        /// Situações dos arquivos do documento na solicitação de download (1 pendente; 3 gerado, o que o download inclui).
        /// </summary>
        public enum Situacaoxml
        {
            /// <summary>
            /// None of these enums declares 0, so a default-initialized value matches no member.
            /// </summary>
            Gerado = 3,
            Erro = 4
        }

        public enum Situacaoxmlcancelamento
        {
            Gerado = 3,
            Erro = 4,
            /// <summary>
            /// Only the cancelamento and fatura enums add DocumentoCancelado = 5.
            /// </summary>
            DocumentoCancelado = 5
        }

        public enum Situacaopdf
        {
            Gerado = 3,
            Erro = 4
        }

        public enum Situacaofatura
        {
            Gerado = 3,
            Erro = 4,
            DocumentoCancelado = 5
        }
    }
}
