/*
 * Queues XML distribution items keyed by the long sequencia. Each item keeps separate int states
 * for the item, the directory copy, the FTP send and the PDF. It also holds the document or event
 * identity, a destination folder and a return message. The nested enums name the state values and
 * the item type.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class filaxmldistribuicao
    {
        [Key]
        public long sequencia { get; set; }
        /// <summary>
        /// The Tipo enum names the values of this int: 1 is Emissao and 2 is Cancelamento.
        /// </summary>
        public int tipo { get; set; }
        /// <summary>
        /// The state fields are plain ints, so comparing them with the nested enums needs a cast;
        /// for example, (int)Situacao.Erro is 3.
        /// </summary>
        public int situacao { get; set; }
        public int situacaoenviodiretorio { get; set; }
        public int situacaoenvioftp { get; set; }
        public int situacaopdf { get; set; }
        public int? tipodocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public int? numero { get; set; }
        public string chaveacesso { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public string uf { get; set; }
        public long? numerolote { get; set; }
        public long? sequenciaevento { get; set; }
        public string pastadestino { get; set; }
        public string mensagemretorno { get; set; }

        /// <summary>
        /// Situação do item (1 pendente).
        /// </summary>
        public enum Situacao
        {
            Sucesso = 2,
            Erro = 3,
            NaoProcessar = 4
        }

        /// <summary>
        /// Situação do PDF (1 pendente).
        /// </summary>
        public enum Situacaopdf
        {
            Sucesso = 2,
            Erro = 3,
            NaoProcessar = 4
        }

        /// <summary>
        /// Situação da cópia para a pasta (1 pendente).
        /// </summary>
        public enum Situacaoenviodiretorio
        {
            Pendente = 1,
            Sucesso = 2,
            Erro = 3,
            NaoProcessar = 4
        }

        /// <summary>
        /// Situação do envio por FTP/SFTP (1 pendente).
        /// </summary>
        public enum Situacaoenvioftp
        {
            Pendente = 1,
            Sucesso = 2,
            Erro = 3,
            NaoProcessar = 4
        }

        public enum Tipo
        {
            Emissao = 1,
            Cancelamento = 2
        }
    }
}
