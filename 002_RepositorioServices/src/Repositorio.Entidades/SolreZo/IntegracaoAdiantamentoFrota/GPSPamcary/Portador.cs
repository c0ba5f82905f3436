/*
 * Card holder data for Pamcard, flattened into one class and reached through Cartao.portador. Each
 * property's attribute name restores the nested key, so documentonumero is keyed as
 * documento.numero and enderecocep as endereco.cep, while the C# names drop the dots.
 */
using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Portador
    {
        /// <summary>
        /// documentotipo is a TipoDocumentoPessoa, so when unset it holds 0, which is not one of
        /// its kinds.
        /// </summary>
        [AtributoCampoPEF(Nome = "documento.numero")]
        public string documentonumero { get; set; }
        [AtributoCampoPEF(Nome = "documento.tipo")]
        public TipoDocumentoPessoa documentotipo { get; set; }
        [AtributoCampoPEF(Nome = "nome")]
        public string nome { get; set; }
        [AtributoCampoPEF(Nome = "rg")]
        public string rg { get; set; }
        /// <summary>
        /// ufrg is keyed rg.uf, next to rg, and is separate from enderecouf.
        /// </summary>
        [AtributoCampoPEF(Nome = "rg.uf")]
        public string ufrg { get; set; }
        /// <summary>
        /// dtNascimento is nullable and uses the same dd/MM/yyyy mask as the other dates in these
        /// classes.
        /// </summary>
        [AtributoCampoPEF(Nome = "data.nascimento", Mascara = "dd/MM/yyyy")]
        public DateTime? dtNascimento { get; set; }
        [AtributoCampoPEF(Nome = "endereco.logradouro")]
        public string enderecologradouro { get; set; }
        /// <summary>
        /// endereconumero is a nullable int, so a house number with letters cannot be stored here,
        /// while the other address parts are strings.
        /// </summary>
        [AtributoCampoPEF(Nome = "endereco.numero")]
        public int? endereconumero { get; set; }
        [AtributoCampoPEF(Nome = "endereco.complemento")]
        public string enderecocomplemento { get; set; }
        [AtributoCampoPEF(Nome = "endereco.bairro")]
        public string enderecobairro { get; set; }
        [AtributoCampoPEF(Nome = "endereco.pais")]
        public string enderecopais { get; set; }
        [AtributoCampoPEF(Nome = "endereco.uf")]
        public string enderecouf { get; set; }
        [AtributoCampoPEF(Nome = "endereco.cidade")]
        public string enderecocidade { get; set; }
        [AtributoCampoPEF(Nome = "endereco.cep")]
        public string enderecocep { get; set; }
        /// <summary>
        /// Phone and mobile are each split into area code and number, and both parts are strings,
        /// so leading zeros are kept as typed.
        /// </summary>
        [AtributoCampoPEF(Nome = "telefone.ddd")]
        public string telefoneddd { get; set; }
        [AtributoCampoPEF(Nome = "telefone.numero")]
        public string telefonenumero { get; set; }
        [AtributoCampoPEF(Nome = "celular.ddd")]
        public string celularddd { get; set; }
        [AtributoCampoPEF(Nome = "celular.numero")]
        public string celularnumero { get; set; }
        [AtributoCampoPEF(Nome = "email")]
        public string email { get; set; }
    }
}
