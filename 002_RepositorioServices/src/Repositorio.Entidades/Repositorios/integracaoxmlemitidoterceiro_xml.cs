/*
 * Settings for each filial, one row per int id: session id, password, integration type, ativo and
 * importarxml flags, and ambienteemissao with separate production and homologation URLs. It also
 * has a consultardataespecifica flag with an optional date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaoxmlemitidoterceiro_xml
    {
        [Key]
        public int id { get; set; }
        public string idsessao { get; set; }
        public int somentedocumentonaoconsultadohbsis { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public string senha { get; set; }
        public int tipointegracao { get; set; }
        public int ativo { get; set; }
        public int importarxml { get; set; }
        public int ambienteemissao { get; set; }
        public string urlwebserviceproducao { get; set; }
        public string urlwebservicehomologacao { get; set; }
        public int consultardataespecifica { get; set; }
        /// <summary>
        /// Nullable, so a row can exist with no specific date stored.
        /// </summary>
        public DateTime? dtdataespecifica { get; set; }
    }
}
