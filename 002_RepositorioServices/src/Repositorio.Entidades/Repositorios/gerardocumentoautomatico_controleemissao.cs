using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Controle dos documentos em emissão de um registro de geração automática (um por tipo de documento).
    /// </summary>
    public class gerardocumentoautomatico_controleemissao
    {
        [Key, Column(Order = 0)]
        public int sequencia { get; set; }
        [Key, Column(Order = 1)]
        public int tipodocumento { get; set; }
    }
}
