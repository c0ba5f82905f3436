/*
 * One row per long id for a cnpjcpfcodigo, holding acao, vinculo, situacao, a message, request and
 * response JSON and an attempt counter.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaoevnera_motorista_cliente_fornecedor
    {
        [Key]
        public long id { get; set; }
        public int acao { get; set; }
        public int vinculo { get; set; }
        public int situacao { get; set; }
        public string mensagemretorno { get; set; }
        public string jsonenvio { get; set; }
        public string jsonretorno { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public DateTime dtalt { get; set; }
        public string cnpjcpfcodigo { get; set; }
    }
}
