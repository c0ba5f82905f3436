/*
 * Exposes the IPEF operations on ContratoFrete records, parcelas, routing, toll tags and RNTRC,
 * each taking text arguments from the service caller. Every method builds a new
 * Repositorio.Services.SolreZo.PEF.PEF from the ParametroSistema, EventoWindowsLog and
 * EventoWindowsFonte values of the Startup base. It converts its arguments, delegates to the
 * repository method of the same name, and returns that result untouched, disposing the repository
 * through using. The class keeps no shared state and requires no call order, and no exception is
 * caught, so parse or repository failures surface to the host.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Repositorio.Entidades.SolreZo.PEF;
using Repositorio.Services.SolreZo.PEF;
using Services.WS.PEF;

namespace SolreZo
{
    /// <summary>
    /// Two integer widths are in use. grupo, empresa, filial, unidade and the other codes go
    /// through Int32.Parse, while sequenciaPEF is parsed as Int64. A sequence of "3000000000"
    /// therefore succeeds in the ContratoFrete methods, but the Int32 sequencia of the parcela
    /// methods further down would overflow on it.
    /// </summary>
    public class PEF: Startup, IPEF
    {
        /// <summary>
        /// grupo and empresa are parsed before sequenciaPEF, so a bad empresa throws before the
        /// sequence is examined. A null sequence raises ArgumentNullException rather than
        /// FormatException.
        /// </summary>
        public RetornoWSDrateVio EnviarContratoFrete(String grupo, String empresa, string sequenciaPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.EnviarContratoFrete(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF));
            }
        }

        public RetornoWSDrateVio EnviarPagamentoAvulso(String grupo, String empresa, string sequenciaPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.EnviarPagamentoAvulso(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF));
            }
        }

        /// <summary>
        /// usuarioEmissor is parsed as Int32, and the call names no sequence, so which contracts
        /// are sent is decided below this layer. The list the repository returns, possibly empty,
        /// is handed back as is.
        /// </summary>
        public List<RetornoWSDrateVio> EnviarContratosFretePendentes(String grupo, String empresa, String usuarioEmissor)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.EnviarContratosFretePendentes(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(usuarioEmissor));
            }
        }
        
        /// <summary>
        /// motivoCancelamento travels as raw text, and null or empty values are forwarded
        /// unchanged. InterromperContratoFrete treats motivoInterromper the same way.
        /// </summary>
        public RetornoWSDrateVio CancelarContratoFrete(String grupo, String empresa, string sequenciaPEF, String motivoCancelamento)
        {            
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.CancelarContratoFrete(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF), motivoCancelamento);
            }
        }

        public RetornoWSDrateVio InterromperContratoFrete(String grupo, String empresa, string sequenciaPEF, String motivoInterromper)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.InterromperContratoFrete(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF), motivoInterromper);
            }
        }

        /// <summary>
        /// The conversion matches its neighbours; only the parameter names carry a p prefix, which
        /// changes nothing about parsing.
        /// </summary>
        public RetornoWSDrateVio LiberarViagemContratoFrete(String pGrupo, String pEmpresa, string pSequenciaPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.LiberarViagemContratoFrete(Int32.Parse(pGrupo), Int32.Parse(pEmpresa), Int64.Parse(pSequenciaPEF));
            }
        }

        public RetornoWSDrateVio ConsultarContratoFrete(String grupo, String empresa, string sequenciaPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.ConsultarContratoFrete(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF));
            }
        }

        public RetornoWSDrateVio AtualizarContratoFrete(String grupo, String empresa, string sequenciaPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.AtualizarContratoFrete(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF));
            }
        }

        public RetornoWSDrateVio EncerrarContratoFrete(String grupo, String empresa, string sequenciaPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.EncerrarContratoFrete(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF));
            }
        }

        public RetornoWSDrateVio RetificarContratoFrete(String grupo, String empresa, string sequenciaPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.RetificarContratoFrete(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF));
            }
        }

        public RetornoWSDrateVio AlterarValoresContratoFrete(String grupo, String empresa, string sequenciaPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.AlterarValoresContratoFrete(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF));
            }
        }

        /// <summary>
        /// pDocumentoViagem is forwarded as text next to the Int64 sequence. The result comes back
        /// as a RetornoWSDrateVio, not as bytes or a stream.
        /// </summary>
        public RetornoWSDrateVio ContratoFretePDF(String grupo, String empresa, string sequenciaPEF, string pDocumentoViagem)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.ContratoFretePDF(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF), pDocumentoViagem);
            }
        }

        /// <summary>
        /// administradoraPEF sits in the third position, where the ContratoFrete methods put an
        /// Int64 sequence, but it is parsed as Int32. The same text can therefore succeed there and
        /// overflow here.
        /// </summary>
        public RetornoWSDrateVio ImportarOperacao(String grupo, String empresa, string administradoraPEF)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.ImportarOperacao(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(administradoraPEF));
            }
        }

        /// <summary>
        /// pUsuario comes first here, before pGrupo. In every other method of this class that takes
        /// a user code, the code comes last.
        /// </summary>
        public RetornoWSDrateVio ImportarConciliacaoFinanceira(String pUsuario, String pGrupo, String pEmpresa, String pAdministradoraPEF, String pDataConsulta)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                // A new culture is built on every call. pt-BR uses the Gregorian calendar, so the
                // parsed digits are read as Gregorian year, month and day.
                CultureInfo culture = new CultureInfo("pt-BR"); 

                // The date must match yyyyMMdd exactly: eight digits with no separators. A value
                // with dashes or a two-digit year throws FormatException, and so does an
                // impossible day such as 31 in month 02. The parsed value carries midnight as its
                // time and DateTimeKind.Unspecified.
                return PEF.ImportarConciliacaoFinanceira(Int32.Parse(pUsuario),
                                                         Int32.Parse(pGrupo),
                                                         Int32.Parse(pEmpresa),
                                                         Int32.Parse(pAdministradoraPEF),
                                                         DateTime.ParseExact(pDataConsulta, "yyyyMMdd", culture));
            }
        }

        /// <summary>
        /// Six Int32 values are parsed, the last being situacaoParcela as a numeric code. sequencia
        /// here is Int32, not Int64 as in the ContratoFrete methods.
        /// </summary>
        public RetornoWSDrateVio AlterarSituacaoParcela(String grupo, String empresa, String filial, String unidade, String sequencia, String situacaoParcela)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.AlterarSituacaoParcela(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int32.Parse(sequencia), Int32.Parse(situacaoParcela));
            }
        }

        public RetornoWSDrateVio PagarParcela(String grupo, String empresa, String filial, String unidade, String sequencia)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.PagarParcela(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int32.Parse(sequencia));
            }
        }

        /// <summary>
        /// This is the only method that takes a typed request object instead of strings. pParcelas
        /// is passed on as received, including null, and no conversion happens in this layer.
        /// </summary>
        public retPagarMultiplasParcelas PagarMultiplasParcelas(envPagarMultiplasParcelas pParcelas)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.PagarMultiplasParcelas(pParcelas);
            }
        }

        /// <summary>
        /// usuarioMark is parsed as Int32, and the repository's list is returned as is, even when
        /// empty.
        /// </summary>
        public List<RetornoWSDrateVio> PagarParcelasMarcadas(String grupo, String empresa, String filial, String unidade, String usuarioMark)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.PagarParcelasMarcadas(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int32.Parse(usuarioMark));
            }
        }

        public RetornoWSDrateVio ConsultarSituacaoParcela(String grupo, String empresa, String filial, String unidade, String sequencia)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.ConsultarSituacaoParcela(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int32.Parse(sequencia));
            }
        }

        public RetornoWSDrateVio AtualizarSituacaoParcela(String grupo, String empresa, String filial, String unidade, String sequencia)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.AtualizarSituacaoParcela(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int32.Parse(sequencia));
            }
        }
        
        /// <summary>
        /// Takes only grupo, empresa, filial and unidade, with no sequence, and returns a list.
        /// VerificaStatusParcelaAdiantamentosEfetivados takes the same four keys but returns a
        /// single RetornoWSDrateVio.
        /// </summary>
        public List<RetornoWSDrateVio> AtualizarSituacaoParacelasEmProcessamento(String grupo, String empresa, String filial, String unidade)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.AtualizarSituacaoParacelasEmProcessamento(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade));
            }
        }

        public RetornoWSDrateVio VerificaStatusParcelaAdiantamentosEfetivados(String grupo, String empresa, String filial, String unidade)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.VerificaStatusParcelaAdiantamentosEfetivados(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade));
            }
        }

        #region Roterização
        /// <summary>
        /// The arguments do not follow one pattern: categoriaVeiculo and caminho stay strings,
        /// while trajeto, idaVolta and administradora are parsed. The positions must match the
        /// repository signature exactly; swapping trajeto and idaVolta would still compile and pass
        /// the two numbers in each other's place.
        /// </summary>
        public RetornoWSRoterizacao BuscarValorValePedagio(String grupo, String empresa, String filial, String unidade, String categoriaVeiculo, String trajeto, String idaVolta, String caminho, String administradora)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.BuscarValorValePedagio(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), categoriaVeiculo, Int32.Parse(trajeto), Int32.Parse(idaVolta), caminho, Int32.Parse(administradora));
            }
        }

        /// <summary>
        /// Returns RetornoWSRoterizacao rather than RetornoWSDrateVio. trajeto and administradora
        /// are both parsed as Int32.
        /// </summary>
        public RetornoWSRoterizacao IncluirRota(String grupo, String empresa, String filial, String unidade, String trajeto, String administradora)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.IncluirRota(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int32.Parse(trajeto), Int32.Parse(administradora));
            }
        }
        #endregion

        # region Tag Pedagio

        /// <summary>
        /// Unlike IncluirAdesaoTagPedagio, this method takes no filial or unidade. numeroTAG, placa
        /// and codigoCadastroFavorecido pass through as strings in the order received, and only
        /// administradora is parsed after them.
        /// </summary>
        public RetornoWSTag ConsultarTagPedagio(String grupo, String empresa, String numeroTAG, String placa, String codigoCadastroFavorecido, String administradora)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.ConsultarTagPedagio(Int32.Parse(grupo), Int32.Parse(empresa), numeroTAG, placa, codigoCadastroFavorecido, Int32.Parse(administradora));
            }
        }

        /// <summary>
        /// Nine arguments, with four text fields between the parsed unidade and administradora.
        /// Because all four are strings, the compiler would not catch a reordering of them.
        /// </summary>
        public RetornoWSTag IncluirAdesaoTagPedagio(String grupo, String empresa, String filial, String unidade, String codigoCadastroFavorecido, String placa, String categoriaVeiculo, String numeroTAG, String administradora)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.IncluirAdesaoTagPedagio(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), codigoCadastroFavorecido, placa, categoriaVeiculo, numeroTAG, Int32.Parse(administradora));
            }
        }

        #endregion

        #region RNTRC

        /// <summary>
        /// Returns RetornoWSRoterizacao, the same type as the routing methods. codigoCadastro stays
        /// text, so leading zeros in it survive, whereas Int32.Parse on the other codes turns "007"
        /// into 7.
        /// </summary>
        public RetornoWSRoterizacao ConsultarRNTRC(String grupo, String empresa, String filial, String unidade, String codigoCadastro, String administradora)
        {
            using (Repositorio.Services.SolreZo.PEF.PEF PEF = new Repositorio.Services.SolreZo.PEF.PEF(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                return PEF.ConsultarRNTRC(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), codigoCadastro, Int32.Parse(administradora));
            }
        }

        #endregion
    }
}
