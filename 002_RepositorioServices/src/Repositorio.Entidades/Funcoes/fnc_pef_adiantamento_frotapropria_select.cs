/*
 * Carries one advance payment row: the administrator code, company keys and sequence, contracting
 * parties, vehicle and trailers with their owners, and the driver. It also holds trip dates,
 * freight and tax totals, origin and destination, card and toll-voucher settings and the advance
 * payee. It has no logic of its own, so each value arrives exactly as it was assigned.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_pef_adiantamento_frotapropria_select
    {
        /// <summary>
        /// The administrator code, grouping, company and sequence are non-nullable, so an unset
        /// value reads 0.
        /// </summary>
        public int codigoadministradora { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public long sequenciapef { get; set; }
        /// <summary>
        /// CNPJ/CPF and code values are strings, so formatting and leading zeros are kept as given.
        /// </summary>
        public string cnpjfilialmatriz { get; set; }
        public string cnpjfilialcontratante { get; set; }
        public string cnpjcpfcodigoremetente { get; set; }
        public string cnpjcpfcodigodestinatario { get; set; }
        public string cnpjcpfcodigopagadorfrete { get; set; }
        /// <summary>
        /// The tractor and three trailer slots each have an owner string, and unused slots stay
        /// null.
        /// </summary>
        public string proprietarioveiculo { get; set; }
        public string veiculo { get; set; }
        public string proprietariocarreta1 { get; set; }
        public string carreta1 { get; set; }
        public string proprietariocarreta2 { get; set; }
        public string carreta2 { get; set; }
        public string proprietariocarreta3 { get; set; }
        public string carreta3 { get; set; }
        public string cnpjcpfcodigomotorista { get; set; }
        public string idviagemadministradora { get; set; }
        public string nomeproprietarioveiculo { get; set; }
        public string numerorntrcproprietarioveiculo { get; set; }
        public string razaosocialcontratante { get; set; }
        /// <summary>
        /// All three dates are nullable and may be absent.
        /// </summary>
        public DateTime? dtinclusaopagamentoeletronicofrete { get; set; }
        public DateTime? dtprevisaosaida { get; set; }
        public DateTime? dtprevisaochegada { get; set; }
        public string documentoViagem { get; set; }
        /// <summary>
        /// Freight, tax and weight totals are non-nullable decimals that read 0 when not set.
        /// </summary>
        public decimal valortotalfrete { get; set; }
        public decimal valortotalinss { get; set; }
        public decimal valortotalirrf { get; set; }
        public decimal valortotalsestsenat { get; set; }
        public decimal pesototalcarga { get; set; }
        /// <summary>
        /// integracao, filial, unidade, tipoefetivacaopef and filialcontratanteexterior are plain
        /// ints with no range enforced here.
        /// </summary>
        public int integracao { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string numerocartaoadiantamento { get; set; }
        public string observacao { get; set; }
        public int tipoefetivacaopef { get; set; }
        public int filialcontratanteexterior { get; set; }
        public string categoriaveiculo { get; set; }
        /// <summary>
        /// Origin and destination each have a nullable IBGE city code plus country, state and city
        /// strings.
        /// </summary>
        public int? codigoibgecidadeorigem { get; set; }
        public string paisorigem { get; set; }
        public string uforigem { get; set; }
        public string cidadeorigem { get; set; }
        public int? codigoibgecidadedestino { get; set; }
        public string paisdestino { get; set; }
        public string ufdestino { get; set; }
        public string cidadedestino { get; set; }
        /// <summary>
        /// roteirizarvalepedagio and idavoltavalepedagio are ints and caminhovalepedagio is a
        /// string, and none is validated here.
        /// </summary>
        public int roteirizarvalepedagio { get; set; }
        public string caminhovalepedagio { get; set; }
        public int idavoltavalepedagio { get; set; }
        public string cnpjcpfcodigofavorecidoadiantamento { get; set; }
    }
}
