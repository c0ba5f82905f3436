/*
 * Address data nested as RetornoMotorista.endereco.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class EnderecoMotorista
    {
        /// <summary>
        /// numerocep and numeroendereco are longs, so leading zeros are lost and an unset value
        /// reads as 0. latitude and longitude stay strings.
        /// </summary>
        public long numerocep { get; set; }
        public string pais { get; set; }
        public string uf { get; set; }
        public string cidade { get; set; }
        public string bairro { get; set; }
        public string logradouro { get; set; }
        public long numeroendereco { get; set; }
        public string complemento { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public DateTime? dataresidedesde { get; set; }
        public string tiposituacaoresidencia { get; set; }
    }
}
