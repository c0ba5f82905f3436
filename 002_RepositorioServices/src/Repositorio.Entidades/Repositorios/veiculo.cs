/*
 * Maps a vehicle row keyed by the string placa alone, so each plate maps to at most one row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class veiculo
    {
        [Key]
        public string placa { get; set; }
        public string codigocontarastreadora { get; set; }
        public string numeroantena { get; set; }
        public string cnpjcpfcodigorastreador { get; set; }
        /// <summary>
        /// tipofrota and ativoinativo are plain ints with no named values, so any int is accepted.
        /// RetornoVeiculo holds the same fields as a string and a bool.
        /// </summary>
        public int tipofrota { get; set; }
        public int ativoinativo { get; set; }
        public string codigorenavam { get; set; }
        public string proprietario { get; set; }
        public string numerochassi { get; set; }
        /// <summary>
        /// Both model years are strings, not numbers.
        /// </summary>
        public string anofabricacao { get; set; }
        public string anomodelo { get; set; }
        public string marcaveiculo { get; set; }
        public string modeloveiculo { get; set; }
        /// <summary>
        /// tipoveiculo is a long, while most other codes in this type are strings.
        /// </summary>
        public long tipoveiculo { get; set; }
        public string numerofrota { get; set; }
        public string cidadeemplacamento { get; set; }
        public string paisemplacamento { get; set; }
        public string ufemplacamento { get; set; }
    }
}
