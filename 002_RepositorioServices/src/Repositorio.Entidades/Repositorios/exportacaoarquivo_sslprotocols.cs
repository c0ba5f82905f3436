/*
 * Links an export to SecurityProtocolType values. idexportacaoarquivo and the protocol form the
 * key together, so there is one row per pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaoarquivo_sslprotocols
    {
        [Key, Column(Order = 0)]
        public long idexportacaoarquivo { get; set; }
        [Key, Column(Order = 1)]
        public System.Net.SecurityProtocolType idsslprotocols { get; set; }
    }
}
