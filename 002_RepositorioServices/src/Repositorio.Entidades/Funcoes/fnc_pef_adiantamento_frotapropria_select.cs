using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_pef_adiantamento_frotapropria_select
    {
        public object codigoadministradora { get; set; }
        public object grupo { get; set; }
        public object empresa { get; set; }
        public object sequenciapef { get; set; }
        public string cnpjfilialmatriz { get; set; }
        public string cnpjfilialcontratante { get; set; }
        public string cnpjcpfcodigoremetente { get; set; }
        public string cnpjcpfcodigodestinatario { get; set; }
        public string cnpjcpfcodigopagadorfrete { get; set; }
        public string proprietarioveiculo { get; set; }
        public string veiculo { get; set; }
        public string proprietariocarreta1 { get; set; }
        public string carreta1 { get; set; }
        public string proprietariocarreta2 { get; set; }
        public string carreta2 { get; set; }
        public string proprietariocarreta3 { get; set; }
        public string carreta3 { get; set; }
        public string cnpjcpfcodigomotorista { get; set; }
        public object idviagemadministradora { get; set; }
        public string nomeproprietarioveiculo { get; set; }
        public string numerorntrcproprietarioveiculo { get; set; }
        public string razaosocialcontratante { get; set; }
        public DateTime? dtinclusaopagamentoeletronicofrete { get; set; }
        public DateTime? dtprevisaosaida { get; set; }
        public DateTime? dtprevisaochegada { get; set; }
        public string documentoViagem { get; set; }
        public decimal valortotalfrete { get; set; }
        public object valortotalinss { get; set; }
        public object valortotalirrf { get; set; }
        public object valortotalsestsenat { get; set; }
        public decimal pesototalcarga { get; set; }
        public int integracao { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public object numerocartaoadiantamento { get; set; }
        public string observacao { get; set; }
        public int tipoefetivacaopef { get; set; }
        public int filialcontratanteexterior { get; set; }
        public string categoriaveiculo { get; set; }
        public object codigoibgecidadeorigem { get; set; }
        public string paisorigem { get; set; }
        public string uforigem { get; set; }
        public string cidadeorigem { get; set; }
        public object codigoibgecidadedestino { get; set; }
        public string paisdestino { get; set; }
        public string ufdestino { get; set; }
        public string cidadedestino { get; set; }
        public int roteirizarvalepedagio { get; set; }
        public string caminhovalepedagio { get; set; }
        public int idavoltavalepedagio { get; set; }
        public string cnpjcpfcodigofavorecidoadiantamento { get; set; }
    }
}
