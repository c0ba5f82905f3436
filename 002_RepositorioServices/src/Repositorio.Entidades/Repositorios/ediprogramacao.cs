/*
 * Maps an EDI import schedule keyed by the int sequencia. It holds an active flag, origin and type
 * codes, an import id and a CNPJ/CPF code. It also holds a source directory or FTP folder with its
 * user, password and string port, a file mask, and destination and backup directories.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class ediprogramacao
    {
        [Key]
        public int sequencia { get; set; }
        public int ativoinativo { get; set; }
        public int origemimportacao { get; set; }
        public int tipoimportacao { get; set; }
        public long idimportacaoedi { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public string diretorioorigemimportacao { get; set; }
        public string usuarioftpimportacao { get; set; }
        public string senhaftpimportacao { get; set; }
        public string portaftpimportacao { get; set; }
        public string caminhopastaftp { get; set; }
        public string mascaraarquivo { get; set; }
        public string diretoriodestino { get; set; }
        public string diretoriobackup { get; set; }
    }
}
