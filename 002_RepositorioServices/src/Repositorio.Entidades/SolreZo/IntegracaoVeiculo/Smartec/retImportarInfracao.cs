/*
 * One imported traffic infraction for a plate and renavam: dates, times and due date kept as
 * strings, infraction and agency codes as long, amounts due and discounted as decimal, plus
 * location, city, description, AIT, guia, boleto and extrato texts, with iderro and message for
 * the error case.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class retImportarInfracao
    {
        public string iderro { get; set; }
        public string message { get; set; }
        public string placa { get; set; }
        public string renavam { get; set; }
        public string data_infracao { get; set; }
        public string hora_infracao { get; set; }
        public string vencimento_infracao { get; set; }
        public long codigo_infracao { get; set; }
        public string desdobramento { get; set; }
        public string descricao { get; set; }
        public decimal valor_a_pagar { get; set; }
        public decimal valor_com_desconto { get; set; }
        public string desconto_perdido { get; set; }
        public string local_infracao { get; set; }
        public string municipio { get; set; }
        public string guia { get; set; }
        public string ait { get; set; }
        public long codigo_orgao { get; set; }
        public string boleto { get; set; }
        public string orgao { get; set; }
        public string extrato { get; set; }
    }
}
