/*
 * Builds the bank's collection requests for an invoice and hands them to ComunicacaoBanco to send.
 * EnviaBoleto maps the invoice, the collection account, and records read through the transaction's
 * context (customer, branch, company) into a RequisicaoRegistroBoletos. It then serializes that
 * request to JSON and posts it to the "boletos" path. The Pix and write-off methods send only the
 * agreement number, or no body at all, and ComunicacaoBanco appends the invoice's nossonumero and
 * an action suffix. ListaBoletos uses the other Transmite overload, which sends its filters as
 * header parameters instead of a body.
 */
using System;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Fields;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Types.BancoBrasil;
using Repositorio.Util;
using Repositorio.Services.Maintenance;
using Newtonsoft.Json;
using System.Data.Entity;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Entidades.SolreZo.ApiFinanceiro;

namespace Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca.BancoBrasil
{
    public class Transmissao
    {
        /// <summary>
        /// Account codes are stored as numeric strings and parsed with Parse, so a null or
        /// non-numeric code throws before any request is made. The invoice's nullable dates and
        /// amounts are converted to the text and float forms the request types hold.
        /// </summary>
        public async Task<retornoWsFinanceiro> EnviaBoleto(Transacao pTransacao, fatura pFatura, banco_conta_cedente pContaCedente)
        {
            retornoWsFinanceiro retorno = new retornoWsFinanceiro();

            RequisicaoRegistroBoletos boletos = new RequisicaoRegistroBoletos();
            boletos.numeroConvenio = Int64.Parse(pContaCedente.codigoconvenio);
            boletos.numeroCarteira = int.Parse(pContaCedente.modalidadecobranca);
            boletos.numeroVariacaoCarteira = int.Parse(pContaCedente.codigooperacao);
            boletos.codigoModalidade = int.Parse(pContaCedente.codigocarteira);
            // Dates use the dd.MM.yyyy pattern with dots. A null date becomes a null field, not an
            // empty string.
            boletos.dataEmissao = pFatura.dtemissao != null ? ((DateTime)pFatura.dtemissao).ToString("dd.MM.yyyy") : null;
            boletos.dataVencimento = pFatura.dtvencimento != null ? ((DateTime)pFatura.dtvencimento).ToString("dd.MM.yyyy") : null;
            // The decimal is printed and parsed back with the current culture, so the decimal
            // separators match. A null valorimpressao passes null to float.Parse, which throws.
            boletos.valorOriginal = float.Parse(pFatura.valorimpressao != null ? ((decimal)pFatura.valorimpressao).ToString() : null);
            boletos.valorAbatimento = 0;
            // With protest instruction "3" the protest day count is left unset. Any other
            // instruction copies diasprotesto, and a null value stays null.
            if (!pContaCedente.instrucaoprotesto.Equals("3"))
                boletos.quantidadeDiasProtesto = pFatura.diasprotesto != null ? (float?)pFatura.diasprotesto : null;
            boletos.quantidadeDiasNegativacao = 0;
            boletos.orgaoNegativador = 0;
            boletos.indicadorAceiteTituloVencido = "S";
            boletos.nmeroDiasLimiteRecebimento = 30;
            boletos.codigoAceite = "N";
            // The document type code is sent zero-padded to two digits, e.g. "7" becomes "07".
            boletos.codigoTipoTitulo = int.Parse(pContaCedente.tipodocumento).ToString("00");
            // The description is read from the DescriptionAttribute on the matching TipoTitulo
            // member. A code with no named member makes GetField return null, and a member without
            // the attribute makes attributes[0] throw.
            var tipoTitulo = (TipoTitulo)int.Parse(pContaCedente.tipodocumento);
            var fi = (tipoTitulo).GetType().GetField(((TipoTitulo)tipoTitulo).ToString());
            var attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            boletos.descricaoTipoTitulo = attributes[0].Description;
            boletos.indicadorPermissaoRecebimentoParcial = "N";
            boletos.numeroTituloCliente = pFatura.nossonumero;
            // Joins the invoice key parts with hyphens, e.g. grupo 1, empresa 2, filial 3, unidade
            // 4, sequencia 5 gives "1-2-3-4-5".
            boletos.campoUtilizacaoBeneficiario = String.Format("{0}-{1}-{2}-{3}-{4}", pFatura.grupo, pFatura.empresa, pFatura.filial, pFatura.unidade, pFatura.sequencia);

            // Only a stored value of 1 selects the composite number. Null or any other value falls
            // back to the plain invoice number.
            int? gerarnuerodocumentocomposto = pContaCedente.gerarnuerodocumentocomposto;
            // The composite number pads filial and unidade to three digits each, e.g. filial 3,
            // unidade 12, numero 456 gives "003012456".
            if (gerarnuerodocumentocomposto.Equals(1))
                boletos.numeroTituloBeneficiario = String.Format("{0}{1}{2}", pFatura.filial.ToString("000"), pFatura.unidade.ToString("000"), pFatura.numero);
            else
                boletos.numeroTituloBeneficiario = pFatura.numero.ToString();


            // Each message line is filled only for a positive amount; a null amount compares as
            // false and leaves its line empty. Amounts use pt-BR currency format, e.g. 12.5 prints
            // as "R$ 12,50".
            string descAbatimento = "";
            if (pFatura.valordescontosconcedidos > 0)
                descAbatimento = "Abatimento de " + ((decimal)pFatura.valordescontosconcedidos).ToString("C2", new System.Globalization.CultureInfo("pt-BR"));
            string msgJuros = "";
            if (pFatura.valordiarioatraso > 0)
                msgJuros = "Juros ao dia de " + ((decimal)pFatura.valordiarioatraso).ToString("C2", new System.Globalization.CultureInfo("pt-BR"));
            string msgMulta = "";
            // The fine is shown as an amount: valorimpressao times percentualmulta divided by 100.
            // For example, 200 and 2 give 4, printed as "Multa de R$ 4,00 % após o vencimento".
            if (pFatura.percentualmulta > 0)
                msgMulta = "Multa de " + (((decimal)pFatura.valorimpressao) * ((decimal)pFatura.percentualmulta) / 100).ToString("C2", new System.Globalization.CultureInfo("pt-BR")) + " % após o vencimento";
            string msgCartorio = "";
            if (pFatura.diasprotesto > 0)
                msgCartorio = "Envio ao cartório após o " + pFatura.diasprotesto + "º dia útil do vencimento";
            string msgPorteBancario = "";
            if (pFatura.valorportebancario > 0)
                msgPorteBancario = "Porte bancário " + ((decimal)pFatura.valorportebancario).ToString("C2", new System.Globalization.CultureInfo("pt-BR")) + ".";
            // The five lines are always joined with "\n", so any empty message leaves a blank line
            // in the slip text.
            boletos.mensagemBloquetoOcorrencia = descAbatimento + "\n" + msgJuros + "\n" + msgMulta + "\n" + msgCartorio + "\n" + msgPorteBancario;

            // Discount code 2 sends the account's percentage with a zero value. Any other code
            // sends the invoice's granted discount as a value with a zero percentage, or 0 when
            // that discount is null.
            RequisicaoRegistroBoletosDesconto desconto = new RequisicaoRegistroBoletosDesconto();
            desconto.tipo = int.Parse(pContaCedente.codigodesconto);
            desconto.dataExpiracao = pFatura.dtdesconto != null ? ((DateTime)pFatura.dtdesconto).ToString("dd.MM.yyyy") : null;
            if (int.Parse(pContaCedente.codigodesconto).Equals(2))
            {
                desconto.valor = 0;
                // The "N2" format rounds the percentage to two places before parsing. A null
                // percentage makes float.Parse throw.
                desconto.porcentagem = float.Parse(pContaCedente.percentualvalordesconto != null ? ((decimal)pContaCedente.percentualvalordesconto).ToString("N2") : null);
            }
            else
            {
                desconto.valor = pFatura.valordescontosconcedidos != null ? float.Parse(((decimal)pFatura.valordescontosconcedidos).ToString("N2")) : 0;
                desconto.porcentagem = 0;
            }
            boletos.desconto = desconto;

            RequisicaoRegistroBoletosSegundoDesconto segundoDesconto = new RequisicaoRegistroBoletosSegundoDesconto();
            // The second and third discounts are always sent empty, with the "00.00.0000" date
            // text and zero amounts.
            segundoDesconto.dataExpiracao = "00.00.0000";
            segundoDesconto.porcentagem = 0;
            segundoDesconto.valor = 0;
            boletos.segundoDesconto = segundoDesconto;

            RequisicaoRegistroBoletosTerceiroDesconto terceiroDesconto = new RequisicaoRegistroBoletosTerceiroDesconto();
            terceiroDesconto.dataExpiracao = "00.00.0000";
            terceiroDesconto.porcentagem = 0;
            terceiroDesconto.valor = 0;
            boletos.terceiroDesconto = terceiroDesconto;

            // Interest code 1 sends the invoice's daily amount, 2 sends its percentualjuros, and 3
            // zeros both. Any other code sets only tipo and leaves valor and porcentagem at their
            // defaults.
            RequisicaoRegistroBoletosJurosMora jurosMora = new RequisicaoRegistroBoletosJurosMora();
            jurosMora.tipo = int.Parse(pContaCedente.codigojurosmora);
            if (int.Parse(pContaCedente.codigojurosmora).Equals(1))
            {
                jurosMora.valor = float.Parse(pFatura.valordiarioatraso != null ? ((decimal)pFatura.valordiarioatraso).ToString() : null);
                jurosMora.porcentagem = 0;
            }
            if (int.Parse(pContaCedente.codigojurosmora).Equals(2))
            {
                jurosMora.valor = 0;
                jurosMora.porcentagem = float.Parse(pFatura.percentualjuros != null ? ((decimal)pFatura.percentualjuros).ToString() : null);
            }
            if (int.Parse(pContaCedente.codigojurosmora).Equals(3))
            {
                jurosMora.valor = 0;
                jurosMora.porcentagem = 0;
            }
            boletos.jurosMora = jurosMora;

            RequisicaoRegistroBoletosMulta multa = new RequisicaoRegistroBoletosMulta();
            // A positive fine percentage gives fine type 2, starting the day after the due date.
            // This branch casts dtvencimento directly, so a null due date throws here.
            if (pFatura.percentualmulta > 0)
            {
                multa.tipo = 2;
                DateTime data = (DateTime)pFatura.dtvencimento;
                data = data.AddDays(1);
                multa.data = data.ToString("dd.MM.yyyy");
                multa.porcentagem = float.Parse(((decimal)pFatura.percentualmulta).ToString("N2"));
                multa.valor = 0;
            }
            else
            {
                multa.tipo = 0;
                // Without a fine, type 0 is sent with the due date itself, or null when the
                // invoice has none.
                multa.data = pFatura.dtvencimento != null ? ((DateTime)pFatura.dtvencimento).ToString("dd.MM.yyyy") : null;
                multa.porcentagem = 0;
                multa.valor = 0;
            }
            boletos.multa = multa;

            cadastro cadastro = new cadastro();
            // The customer record is looked up by the invoice's cliente key. When none is found,
            // the payer block is left unset.
            cadastro = new cadastroRepositorio(pTransacao.getContext()).BuscarByPK(pFatura.cliente);

            if (cadastro != null)
            {
                RequisicaoRegistroBoletosPagador pagador = new RequisicaoRegistroBoletosPagador();
                pagador.tipoInscricao = cadastro.tipo;
                // The payer's inscription number is parsed from the cliente key itself, so that
                // key must be all digits and fit in a 64-bit integer.
                pagador.numeroInscricao = Int64.Parse(pFatura.cliente);
                pagador.nome = cadastro.razaosocial;
                // The address is the street plus ", numero" when a number exists, else plus " -
                // complemento" when a complement exists, else the street alone. For example,
                // street "Rua A" with number 10 gives "Rua A, 10".
                pagador.endereco = cadastro.endereco + (cadastro.numero != null ? ", " + cadastro.numero.ToString() : cadastro.complemento != null ? " - " + cadastro.complemento : "");
                pagador.cep = cadastro.cep;
                pagador.cidade = cadastro.cidade;
                pagador.bairro = cadastro.bairro;
                pagador.uf = cadastro.uf;
                // Keeps only the digits of the phone, e.g. "(11) 3333-4444" becomes "1133334444".
                // A null phone becomes an empty string.
                pagador.telefone = Regex.Replace(cadastro.fone ?? "", @"[^0-9]", "");
                boletos.pagador = pagador;
            }

            filial filial = new filial();
            // The branch and company are read to fill a final-beneficiary record: inscription type
            // 2, the branch CNPJ parsed as a number, and the company name.
            filial = new filialRepositorio(pTransacao.getContext()).BuscarByPK(pFatura.grupo, pFatura.empresa, pFatura.filial);

            if (filial != null)
            {
                RequisicaoRegistroBoletosBeneficiarioFinal beneficiario = new RequisicaoRegistroBoletosBeneficiarioFinal();
                beneficiario.tipoInscricao = 2;
                beneficiario.numeroInscricao = Int64.Parse(filial.cnpj);
                empresa empresa = new empresa();
                empresa = new empresaRepositorio(pTransacao.getContext()).BuscarByPK(filial.grupo, filial.empresa);
                if (empresa != null)
                {
                    beneficiario.nome = empresa.nome;
                }
            }

            // Requests Pix on the slip, with QR code URL code 0.
            boletos.indicadorPix = "S";
            boletos.codigoUrlQrcodeSPI = 0;

            string varJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(boletos);

            ComunicacaoBanco comunicacaoBanco = new ComunicacaoBanco();
            // RegistrarBoleto has no case of its own in ComunicacaoBanco.Transmite, so this is a
            // POST to the "boletos" path with no suffix.
            return await comunicacaoBanco.Transmite(pTransacao, pFatura, pContaCedente, "boletos", varJson, Metodo.RegistrarBoleto);

        }

        /// <summary>
        /// Lists slips through the header-based Transmite overload, which picks the start-date
        /// header name from pIndicadorSituacao.
        /// </summary>
        public async Task<retornoWsFinanceiro> ListaBoletos(Transacao pTransacao, banco_conta_cedente pContaCedente, string pIndicadorSituacao, DateTime pDataInicio)
        {
            retornoWsFinanceiro retorno = new retornoWsFinanceiro();

            ComunicacaoBanco comunicacaoBanco = new ComunicacaoBanco();
            return await comunicacaoBanco.Transmite(pTransacao, pContaCedente, "Boletos", pIndicadorSituacao, pDataInicio);
        }

        public async Task<retornoWsFinanceiro> CancelarPix(Transacao pTransacao, fatura pfatura, banco_conta_cedente pContaCedente)
        {
            retornoWsFinanceiro retorno = new retornoWsFinanceiro();

            // The agreement code is inserted unquoted, so it is sent as a JSON number. It must be
            // numeric text for the body to be valid JSON.
            string varJson = @"{
""numeroConvenio"": " + pContaCedente.codigoconvenio + @"
}";

            ComunicacaoBanco comunicacaoBanco = new ComunicacaoBanco();
            // Transmite appends nossonumero and "/cancelar-pix", e.g. nossonumero "123" gives
            // "boletos/123/cancelar-pix".
            return await comunicacaoBanco.Transmite(pTransacao, pfatura, pContaCedente, "boletos/", varJson, Metodo.CancelarPix);
        }

        public async Task<retornoWsFinanceiro> GerarPix(Transacao pTransacao, fatura pfatura, banco_conta_cedente pContaCedente)
        {
            retornoWsFinanceiro retorno = new retornoWsFinanceiro();

            string varJson = @"{
""numeroConvenio"": " + pContaCedente.codigoconvenio + @"
}";

            ComunicacaoBanco comunicacaoBanco = new ComunicacaoBanco();
            // Posted to "boletos/{nossonumero}/gerar-pix" with the same agreement-only body as the
            // cancel call.
            return await comunicacaoBanco.Transmite(pTransacao, pfatura, pContaCedente, "boletos/", varJson, Metodo.GerarPix);
        }

        public async Task<retornoWsFinanceiro> ConsultarPix(Transacao pTransacao, fatura pfatura, banco_conta_cedente pContaCedente)
        {
            retornoWsFinanceiro retorno = new retornoWsFinanceiro();

            ComunicacaoBanco comunicacaoBanco = new ComunicacaoBanco();
            // No body is sent. Transmite turns this into a GET on "boletos/{nossonumero}/pix" and
            // passes the agreement number as a header instead.
            return await comunicacaoBanco.Transmite(pTransacao, pfatura, pContaCedente, "boletos/", null, Metodo.ConsultarPix);
        }

        public async Task<retornoWsFinanceiro> Baixar(Transacao pTransacao, fatura pfatura, banco_conta_cedente pContaCedente)
        {
            retornoWsFinanceiro retorno = new retornoWsFinanceiro();

            string varJson = @"{
""numeroConvenio"": " + pContaCedente.codigoconvenio + @"
}";

            ComunicacaoBanco comunicacaoBanco = new ComunicacaoBanco();
            // Posted to "boletos/{nossonumero}/baixar" with the agreement-only body.
            return await comunicacaoBanco.Transmite(pTransacao, pfatura, pContaCedente, "boletos/", varJson, Metodo.Baixar);
        }
    }
}
