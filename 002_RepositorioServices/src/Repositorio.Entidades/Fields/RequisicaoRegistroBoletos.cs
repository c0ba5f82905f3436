/*
 * Request body for registering a boleto. It holds agreement, wallet and modality numbers, issue
 * and due dates, the amount, protest and negativation settings, and title identifiers. Discount,
 * interest, fine and payer details sit in separate SolreZo.ApiFinanceiro objects.
 */
namespace Repositorio.Entidades.Fields
{
    public class RequisicaoRegistroBoletos
    {
        public long numeroConvenio { get; set; }
        public int numeroCarteira { get; set; }
        public int numeroVariacaoCarteira { get; set; }
        public int codigoModalidade { get; set; }
        /// <summary>
        /// Both dates are plain strings, so their format is whatever the caller writes; this class
        /// neither checks nor converts it.
        /// </summary>
        public string dataEmissao { get; set; }
        public string dataVencimento { get; set; }
        public float valorOriginal { get; set; }
        public int valorAbatimento { get; set; }
        /// <summary>
        /// Only this day count is nullable. The int day counts beside it default to 0 when they are
        /// not set.
        /// </summary>
        public float? quantidadeDiasProtesto { get; set; }
        public int quantidadeDiasNegativacao { get; set; }
        public int orgaoNegativador { get; set; }
        public string indicadorAceiteTituloVencido { get; set; }
        public int nmeroDiasLimiteRecebimento { get; set; }
        public string codigoAceite { get; set; }
        public string codigoTipoTitulo { get; set; }
        public string descricaoTipoTitulo { get; set; }
        public string indicadorPermissaoRecebimentoParcial { get; set; }
        public string numeroTituloCliente { get; set; }
        public string campoUtilizacaoBeneficiario { get; set; }
        public string numeroTituloBeneficiario { get; set; }
        public string mensagemBloquetoOcorrencia { get; set; }
        /// <summary>
        /// The three discount tiers, jurosMora, multa and pagador are separate object types; any
        /// that is not assigned stays null.
        /// </summary>
        public Repositorio.Entidades.SolreZo.ApiFinanceiro.RequisicaoRegistroBoletosDesconto desconto { get; set; }
        public Repositorio.Entidades.SolreZo.ApiFinanceiro.RequisicaoRegistroBoletosSegundoDesconto segundoDesconto { get; set; }
        public Repositorio.Entidades.SolreZo.ApiFinanceiro.RequisicaoRegistroBoletosTerceiroDesconto terceiroDesconto { get; set; }
        public Repositorio.Entidades.SolreZo.ApiFinanceiro.RequisicaoRegistroBoletosJurosMora jurosMora { get; set; }
        public Repositorio.Entidades.SolreZo.ApiFinanceiro.RequisicaoRegistroBoletosMulta multa { get; set; }
        public Repositorio.Entidades.SolreZo.ApiFinanceiro.RequisicaoRegistroBoletosPagador pagador { get; set; }
        public string indicadorPix { get; set; }
        public int codigoUrlQrcodeSPI { get; set; }
    }
}
