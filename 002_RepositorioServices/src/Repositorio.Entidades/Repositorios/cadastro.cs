/*
 * A registry record for a person or a company, keyed by the text codigo. It holds documents,
 * address, contact details, map coordinates, parents' names, birth date, and identity and carrier
 * registration fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class cadastro
    {
        /// <summary>
        /// numero is nullable and not the key, so key lookups use the codigo text.
        /// </summary>
        public long? numero { get; set; }
        [Key]
        public string codigo { get; set; }
        public string inscricaoestadual { get; set; }
        public string uf { get; set; }
        public string razaosocial { get; set; }
        public string codigointegracao { get; set; }
        public string codigosistemaexterno { get; set; }
        public int? tipo { get; set; }
        public string endereco { get; set; }
        public string complemento { get; set; }
        /// <summary>
        /// cep is a nullable long, so a postal code loses its leading zero when stored; for
        /// example, 01310100 is stored as 1310100.
        /// </summary>
        public long? cep { get; set; }
        public string numeroendereco { get; set; }
        public int? codigoibgecidade { get; set; }
        public string cidade { get; set; }
        public string bairro { get; set; }
        public string fone { get; set; }
        public string email { get; set; }
        public string pais { get; set; }
        /// <summary>
        /// Coordinates are nullable decimals and are null when no position is stored.
        /// </summary>
        public decimal? latitude { get; set; }
        public decimal? longitude { get; set; }
        public string identidade { get; set; }
        public long? idOrgaoExpedidorIdentidade { get; set; }
        /// <summary>
        /// sexo is a non-nullable int, so it reads as 0 when not set.
        /// </summary>
        public int sexo { get; set; }
        /// <summary>
        /// Mobile and landline numbers are each split into an area code and a number, all stored as
        /// text.
        /// </summary>
        public string celularsemddd { get; set; }
        public string dddcelular { get; set; }
        public string nomemae { get; set; }
        public string nomepai { get; set; }
        public DateTime? dtnascimento { get; set; }
        public string nomefantasia { get; set; }
        public string orgaoexpedicaoidentidade { get; set; }
        public string numerorntrc { get; set; }
        public string inscricaoinss { get; set; }
        public string fonesemddd { get; set; }
        public string dddfone { get; set; }
        public string ufexpedicaoidentidade { get; set; }
    }
}
