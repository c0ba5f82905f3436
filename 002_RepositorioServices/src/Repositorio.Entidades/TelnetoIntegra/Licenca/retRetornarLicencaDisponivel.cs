/*
 * Licence availability response: products with their licences, each licence holding its CNPJ,
 * status, token and expiry date.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.TelnetoIntegra.Licenca
{
    /// <summary>
    /// Retorno de licenca/retornarlicencadisponivel do TelnetoIntegra: os produtos do cliente e as licenças de cada um.
    /// </summary>
    public class retRetornarLicencaDisponivel
    {
        public bool erro { get; set; }
        /// <summary>
        /// Nullable, so an absent value stays distinct from false.
        /// </summary>
        public bool? idclientenaoconfere { get; set; }
        public List<Produto> produto { get; set; }

        public class Produto
        {
            public int idproduto { get; set; }
            public string nome { get; set; }
            public int tipolicenca { get; set; }
            /// <summary>
            /// ativo is an int here, not a bool like the erro flags.
            /// </summary>
            public int ativo { get; set; }
            public List<Licenca> licenca { get; set; }
        }

        public class Licenca
        {
            public bool erro { get; set; }
            public string cnpj { get; set; }
            public int situacao { get; set; }
            public string token { get; set; }
            /// <summary>
            /// Non-nullable, so it stays at DateTime.MinValue when never set.
            /// </summary>
            public DateTime dtvalidade { get; set; }
        }
    }
}
