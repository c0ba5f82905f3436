/*
 * Keyed by idrelatorioupload and sequencia. It stores each parameter's name, an int type code, a
 * prompt, options, a default and a current value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Parâmetros lidos do arquivo de uma versão do relatório.
    /// </summary>
    public class relatorio_upload_parametro
    {
        [Key, Column(Order = 0)]
        public long idrelatorioupload { get; set; }
        /// <summary>
        /// sequencia numbers parameters within one idrelatorioupload, e.g. keys (7, 1) and (7, 2).
        /// </summary>
        [Key, Column(Order = 1)]
        public int sequencia { get; set; }
        public string nomeparametro { get; set; }
        public int tipoparametro { get; set; }
        public string prompttext { get; set; }
        /// <summary>
        /// opcoes, valordefault and valorparametro are strings, whatever tipoparametro holds.
        /// </summary>
        public string opcoes { get; set; }
        public string valordefault { get; set; }
        public string valorparametro { get; set; }
    }
}
