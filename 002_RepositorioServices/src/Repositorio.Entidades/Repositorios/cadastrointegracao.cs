/*
 * Holds one integration account per id. It stores the target tax id, process, environment and
 * type, a login, a cached token with its expiry, and OAuth2 endpoint, client and scope settings.
 * It also records the group, company and location it belongs to.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class cadastrointegracao
    {
        [Key]
        public long id { get; set; }
        public string cnpj { get; set; }
        public int processo { get; set; }
        public int ambiente { get; set; }
        public int tipointegracao { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        /// <summary>
        /// token and dttokenexpira hold a stored access token; a null expiry means there is no
        /// expiry time to check.
        /// </summary>
        public string token { get; set; }
        public DateTime? dttokenexpira { get; set; }
        public string wsoauth2accesstokenurl { get; set; }
        public string wsoauth2clientid { get; set; }
        public string wsoauth2clientsecret { get; set; }
        public string abastecimentotipoproduto { get; set; }
        public string codigotransportadora { get; set; }
        /// <summary>
        /// grupo, empresa, filial and unidade are plain columns, not part of the key.
        /// </summary>
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string applicationkey { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string descricao { get; set; }
        /// <summary>
        /// wstipoautenticacao and wsoauth2granttype are stored as ints, and no enum here gives
        /// names to their values.
        /// </summary>
        public int wstipoautenticacao { get; set; }
        public int wsoauth2granttype { get; set; }
        public string wsoauth2scope { get; set; }
    }
}
