using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class filaxmldistribuicao
    {
        [Key]
        public int sequencia { get; set; }
        public int situacaopdf { get; set; }
        public int? tipodocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public long? numero { get; set; }
        public string chaveacesso { get; set; }
        public int tipo { get; set; }
        public int situacao { get; set; }
        public string pastadestino { get; set; }
        public int situacaoenviodiretorio { get; set; }
        public int situacaoenvioftp { get; set; }
        public string mensagemretorno { get; set; }
        public long? sequenciaevento { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        [NotMapped]
        public object uf { get; set; }
        [NotMapped]
        public object numerolote { get; set; }

        public enum Situacaopdf
        {
            Sucesso = 1,
            Erro = 2,
            NaoProcessar = 3
        }

        public enum Situacaoenviodiretorio
        {
            Pendente = 1,
            Sucesso = 2,
            Erro = 3,
            NaoProcessar = 4
        }

        public enum Situacaoenvioftp
        {
            Pendente = 1,
            Sucesso = 2,
            Erro = 3,
            NaoProcessar = 4
        }

        public enum Situacao
        {
            Sucesso = 1,
            Erro = 2,
            NaoProcessar = 3
        }

        public enum Tipo
        {
            Cancelamento = 1,
            Emissao = 2
        }
    }
}
