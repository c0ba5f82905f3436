/*
 * Queues cancellation requests for electronic documents, keyed by the long sequencia. Each holds
 * the document type, company placement, a CNPJ/CPF code, number parts, access key, justification
 * text, the user, an int state, a result message and the insert date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class filacancelamento
    {
        [Key]
        public long sequencia { get; set; }
        public int tipodocumento { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public int numero { get; set; }
        public string chaveacesso { get; set; }
        public string justificativa { get; set; }
        public int codigousuario { get; set; }
        public int situacao { get; set; }
        public string mensagem { get; set; }
        public DateTime dtinc { get; set; }
    }
}
