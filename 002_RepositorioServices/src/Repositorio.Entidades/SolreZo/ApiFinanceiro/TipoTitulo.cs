/*
 * Lists the boleto title type codes as enum members. Each member's integer value is the code, and
 * its Description attribute holds the upper-case label, which can be read through reflection.
 */
using System.ComponentModel;

namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    /// <summary>
    /// Tipos de título do boleto na API de cobrança do Banco do Brasil (codigoTipoTitulo e descricaoTipoTitulo).
    /// </summary>
    public enum TipoTitulo
    {
        /// <summary>
        /// The values are explicit so the codes stay fixed when members are reordered or added, so
        /// keep each number and its Description text as they are.
        /// </summary>
        [Description("CHEQUE")] Cheque = 1,
        [Description("DUPLICATA MERCANTIL")] DuplicataMercantil = 2,
        [Description("DUPLICATA MTIL POR INDICACAO")] DuplicataMercantilPorIndicacao = 3,
        [Description("DUPLICATA DE SERVICO")] DuplicataServico = 4,
        [Description("DUPLICATA DE SRVC P/INDICACAO")] DuplicataServicoPorIndicacao = 5,
        [Description("DUPLICATA RURAL")] DuplicataRural = 6,
        [Description("LETRA DE CAMBIO")] LetraCambio = 7,
        [Description("NOTA DE CREDITO COMERCIAL")] NotaCreditoComercial = 8,
        [Description("NOTA DE CREDITO A EXPORTACAO")] NotaCreditoExportacao = 9,
        [Description("NOTA DE CREDITO INDULTRIAL")] NotaCreditoIndustrial = 10,
        [Description("NOTA DE CREDITO RURAL")] NotaCreditoRural = 11,
        [Description("NOTA PROMISSORIA")] NotaPromissoria = 12,
        [Description("NOTA PROMISSORIA RURAL")] NotaPromissoriaRural = 13,
        [Description("TRIPLICATA MERCANTIL")] TriplicataMercantil = 14,
        [Description("TRIPLICATA DE SERVICO")] TriplicataServico = 15,
        [Description("NOTA DE SEGURO")] NotaSeguro = 16,
        [Description("RECIBO")] Recibo = 17,
        [Description("FATURA")] Fatura = 18,
        [Description("NOTA DE DEBITO")] NotaDebito = 19,
        [Description("APOLICE DE SEGURO")] ApoliceSeguro = 20,
        [Description("MENSALIDADE ESCOLAR")] MensalidadeEscolar = 21,
        [Description("PARCELA DE CONSORCIO")] ParcelaConsorcio = 22,
        [Description("DIVIDA ATIVA DA UNIAO")] DividaAtivaUniao = 23,
        [Description("DIVIDA ATIVA DE ESTADO")] DividaAtivaEstado = 24,
        [Description("DIVIDA ATIVA DE MUNICIPIO")] DividaAtivaMunicipio = 25,
        /// <summary>
        /// The codes jump from 25 to 31, so 26 through 30 have no member; casting one of them gives
        /// an unnamed TipoTitulo value whose Description lookup finds nothing.
        /// </summary>
        [Description("CARTAO DE CREDITO")] CartaoCredito = 31,
        [Description("BOLETO PROPOSTA")] BoletoProposta = 32,
        [Description("BOLETO APORTE")] BoletoAporte = 33,
        /// <summary>
        /// 99 is the catch-all code for title types not listed above.
        /// </summary>
        [Description("OUTROS")] Outros = 99
    }
}
