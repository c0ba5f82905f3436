/*
 * Exposes web-service operations that take their arguments as text, turn the numeric ones into int
 * or long with int.Parse or long.Parse, and forward them to one of several back-end service
 * classes: DratevioVirtual2, Reinf, SolriRa, GNRE, Interno, Averbacao and NFSe. Each call builds a
 * new service object from the same three values, ParametroSistema, EventoWindowsLog and
 * EventoWindowsFonte, and disposes it through a using block once the result is returned, so no
 * state is kept from one call to the next. Parsing runs inside the using body, after the service
 * object exists. A malformed number throws FormatException, a null one throws
 * ArgumentNullException and an out-of-range one throws OverflowException, and the object is still
 * disposed in each case. Keys, codes, dates, plates and justifications are passed through as the
 * strings they arrived as.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;
using Repositorio.DAL;
using Repositorio.Entidades;
using Repositorio.Services.SolreZo.DratevioVirtual2;
using Repositorio.Services.WS.Drateviovirtual2;

namespace SolreZo
{
    /// <summary>
    /// Implements IEDIWS on top of Startup and declares no fields of its own, so the only state its
    /// methods touch is the three settings read through this and handed to every service
    /// constructor.
    /// </summary>
    public class EDIWS : Startup, IEDIWS
    {
        #region DrateVio

        /// <summary>
        /// Nine of the twelve arguments are parsed as int. chaveAcessoWS, cnpjCpfCodigo and
        /// justificativa are forwarded as given, so a code such as "00123" keeps its leading zeros.
        /// C# evaluates arguments left to right, so a tipoDocumento of "x" throws FormatException
        /// before grupo is ever read.
        /// </summary>
        public RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string cnpjCpfCodigo, string diferenciadorNumero, string serie, string numeroSequencia, string codigoUsuario, string justificativa)
        {
            // The service object is constructed before any argument is parsed. If a parse throws,
            // the using block still disposes the object before the exception leaves this method.
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.CancelamentoDocumentoEletronico(chaveAcessoWS, int.Parse(tipoDocumento), int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(unidade), cnpjCpfCodigo, int.Parse(diferenciadorNumero), int.Parse(serie), int.Parse(numeroSequencia), int.Parse(codigoUsuario), justificativa);
        }

        /// <summary>
        /// Both arguments are strings and pass straight through, so this method raises no parsing
        /// exception of its own. The XmlElement is returned as the service produced it.
        /// </summary>
        public XmlElement ConsultarDocumentoEletronico(string chaveAcessoWS, string chaveAcessoDocumento)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.ConsultarDocumentoEletronico(chaveAcessoWS, chaveAcessoDocumento);
        }

        /// <summary>
        /// Only the four organisational codes are parsed as int. The access-key strings on either
        /// side of them are forwarded untouched.
        /// </summary>
        public XmlElement ConsultarDocumentoEletronicoTerceiro(string chaveAcessoWS, string grupo, string empresa, string filial, string unidade, string chaveAcessoDocumento)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.ConsultarDocumentoEletronicoTerceiro(chaveAcessoWS, int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(unidade), chaveAcessoDocumento);
        }

        /// <summary>
        /// Unlike most DrateVio calls here, this one takes no chaveAcessoWS. All four codes must
        /// fit in int, so "2147483648" throws OverflowException.
        /// </summary>
        public RetornoDrateVioVirtual2Simples ConsultarNFeDestinatario(string grupo, string empresa, string filial, string unidade)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.ConsultarNFeDestinatario(int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(unidade));
        }

        /// <summary>
        /// Same pattern as ConsultarDocumentoEletronicoTerceiro, except that tipoDocumento is also
        /// parsed as int and comes before the organisational codes.
        /// </summary>
        public RetornoDrateVioVirtual2Simples ConsultarStatusServico(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.ConsultarStatusServico(chaveAcessoWS, int.Parse(tipoDocumento), int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(unidade));
        }
        
        /// <summary>
        /// Argument handling is the same as in ConsultarStatusServico, plus
        /// servicoVirtualContingencia, which stays a string.
        /// </summary>
        public RetornoDrateVioVirtual2Simples ConsultarStatusServicoVirtualContigencia(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string servicoVirtualContingencia)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.ConsultarStatusServicoVirtualContigencia(chaveAcessoWS, int.Parse(tipoDocumento), int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(unidade), servicoVirtualContingencia);
        }

        /// <summary>
        /// All four arguments must be integer text, usuarioMark included. int.Parse accepts
        /// surrounding whitespace and a leading sign, so " -5 " becomes -5.
        /// </summary>
        public RetornoDrateVioVirtual2Simples DownloadNFeDestinatario(string grupo, string empresa, string filial, string usuarioMark)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.DownloadNFeDestinatario(int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(usuarioMark));
        }

        /// <summary>
        /// sequencia is parsed as int, so any value above 2147483647 is rejected with
        /// OverflowException before the service is called.
        /// </summary>
        public RetornoDrateVioVirtual2Simples DownloadNFeDestinatarioSeq(string grupo, string empresa, string filial, string sequencia)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.DownloadNFeDestinatarioSeq(int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(sequencia));
        }

        /// <summary>
        /// chaveAcesso is forwarded as a string, which keeps any leading zeros and is not limited
        /// to the range of int or long.
        /// </summary>
        public RetornoDrateVioVirtual2Simples DownloadNFeDistribuicaoDFe(string grupo, string empresa, string filial, string chaveAcesso)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.DownloadNFeDistribuicaoDFe(int.Parse(grupo), int.Parse(empresa), int.Parse(filial), chaveAcesso);
        }

        /// <summary>
        /// numeroLote is parsed with long.Parse, so "3000000000" is accepted here even though it
        /// would overflow the int-parsed fields. uf is forwarded as text.
        /// </summary>
        public RetornoDrateVioVirtual2 EnviarEventoCCe(string grupo, string empresa, string uf, string numeroLote)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.EnviarEventoCCe(int.Parse(grupo), int.Parse(empresa), uf, long.Parse(numeroLote));
        }

        /// <summary>
        /// The return type is written with its full namespace, so the signature binds to that
        /// namespace's type whatever the other using directives import. tipoDocumento is parsed as
        /// int and numeroLote as long.
        /// </summary>
        public Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(string chaveAcessoWS, string grupo, string empresa, string UF, string tipoDocumento, string numeroLote)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.EnviarLoteDocumentoEletronicoLote(chaveAcessoWS , int.Parse(grupo), int.Parse(empresa), UF, int.Parse(tipoDocumento), long.Parse(numeroLote));
        }

        /// <summary>
        /// Returns the service's string directly. tipoDocumento is the only parsed argument, so a
        /// null tipoDocumento throws ArgumentNullException.
        /// </summary>
        public string ExportXml(string chaveAcessoWS, string tipoDocumento, string chaveAcessoDocumento)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.ExportXml(chaveAcessoWS, int.Parse(tipoDocumento), chaveAcessoDocumento);
        }
        
        /// <summary>
        /// Argument handling is the same as in ExportXml; only the service method called differs.
        /// </summary>
        public string ExportXmlCancelamento(string chaveAcessoWS, string tipoDocumento, string chaveAcessoDocumento)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.ExportXmlCancelamento(chaveAcessoWS, int.Parse(tipoDocumento), chaveAcessoDocumento);
        }

        /// <summary>
        /// finalidade and eight further codes are parsed as int. cnpjCpfCodigo and dtEmissao stay
        /// strings, so the date format is not checked at this layer.
        /// </summary>
        public string ExportXmlDynamic(string finalidade, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string cnpjCpfCodigo, string dtEmissao, string diferenciadorNumero, string serie, string numeroSequencia)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.ExportXmlDynamic(int.Parse(finalidade), int.Parse(tipoDocumento), int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(unidade), cnpjCpfCodigo, dtEmissao, int.Parse(diferenciadorNumero), int.Parse(serie), int.Parse(numeroSequencia));
        }

        /// <summary>
        /// Only tipoDocumento is parsed. chaveAcesso and justificativa are passed unchanged, with
        /// no length or empty-string check here.
        /// </summary>
        public RetornoDrateVioVirtual2Simples InutilizarDocumento(string chaveAcessoWS, string tipoDocumento, string chaveAcesso, string justificativa)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.InutilizarDocumento(chaveAcessoWS, int.Parse(tipoDocumento), chaveAcesso, justificativa);
        }

        /// <summary>
        /// ano, numeroInicial and numeroFinal are each parsed as int on their own, and the order of
        /// the range is left to the service. "50" to "10" reaches it as 50 and 10.
        /// </summary>
        public RetornoDrateVioVirtual2Simples InutilizarFaixa(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string serie, string codigoUsuario, string ano, string numeroInicial, string numeroFinal, string justificativa)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.InutilizarFaixa(chaveAcessoWS, int.Parse(tipoDocumento), int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(unidade), int.Parse(serie), int.Parse(codigoUsuario), int.Parse(ano), int.Parse(numeroInicial), int.Parse(numeroFinal), justificativa);
        }

        /// <summary>
        /// Returns the service's list as is. numeroLote uses long.Parse, while tipoDocumento, grupo
        /// and empresa use int.Parse.
        /// </summary>
        public List<RetornoDrateVioVirtual2Simples> InutilizarLote(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string UF, string numeroLote, string justificativa)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.InutilizarLote(chaveAcessoWS, int.Parse(tipoDocumento), int.Parse(grupo), int.Parse(empresa), UF, long.Parse(numeroLote), justificativa);
        }

        /// <summary>
        /// numeroRecibo is parsed as long and the other five codes as int. The return type is
        /// written with its full namespace, as in EnviarLoteDocumentoEletronicoLote.
        /// </summary>
        public Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 RetornoRececaoDocumentoEletronicoLote(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string numeroRecibo)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.RetornoRecepcaoDocumentoEletronicoLote(chaveAcessoWS, int.Parse(tipoDocumento), int.Parse(grupo), int.Parse(empresa), int.Parse(filial), int.Parse(unidade), long.Parse(numeroRecibo));
        }

        /// <summary>
        /// Both strings are forwarded unchanged, so no argument conversion happens at this layer.
        /// </summary>
        public RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronico(string chaveAcessoWS, string chaveAcessoDocumento)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.SincronizarDocumentoEletronico(chaveAcessoWS, chaveAcessoDocumento);
        }

        /// <summary>
        /// Same two string arguments as SincronizarDocumentoEletronico; only the service method
        /// differs.
        /// </summary>
        public RetornoDrateVioVirtual2Simples SincronizarEventos(string chaveAcessoWS, string chaveAcessoDocumento)
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.SincronizarEventos(chaveAcessoWS, chaveAcessoDocumento);
        }

        /// <summary>
        /// Takes no arguments but still builds and disposes a full DratevioVirtual2 object to
        /// obtain the returned string.
        /// </summary>
        public string Versao()
        {
            using (DratevioVirtual2 av = new DratevioVirtual2(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return av.Versao();
        }

        #endregion DrateVio

        /// <summary>
        /// Returns true without building any service object or reading the Startup settings. A true
        /// answer therefore only shows that the host received and answered the call.
        /// </summary>
        public bool TesteWebService()
        {
            return true;
        }

        #region Reinf
        /// <summary>
        /// Here codigoUsuario is parsed with long.Parse, as is idDeclaracao, unlike the int
        /// codigoUsuario of the DrateVio methods. grupo and empresa stay int.
        /// </summary>
        public Services.WS.REINF.RetornoWSDrateVio ProcessaDeclaracaoReinf(string chaveAcessoWS, string grupo, string empresa, string idDeclaracao, string codigoUsuario)
        {
            using (Repositorio.Services.SolreZo.Reinf re = new Repositorio.Services.SolreZo.Reinf(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return re.ProcessaDeclaracaoReinf(chaveAcessoWS, int.Parse(grupo), int.Parse(empresa), long.Parse(idDeclaracao), long.Parse(codigoUsuario));
        }

        /// <summary>
        /// uf stays text. tipoDocumento is parsed as int, while numeroLote and codigoUsuario are
        /// parsed as long.
        /// </summary>
        public Services.WS.REINF.RetornoWSDrateVio ProcessaLoteReinf(string chaveAcessoWS, string grupo, string empresa, string uf, string tipoDocumento, string numeroLote, string codigoUsuario)
        {
            using (Repositorio.Services.SolreZo.Reinf re = new Repositorio.Services.SolreZo.Reinf(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return re.ProcessaLoteReinf(chaveAcessoWS, int.Parse(grupo), int.Parse(empresa), uf, int.Parse(tipoDocumento), long.Parse(numeroLote), long.Parse(codigoUsuario));
        }

        /// <summary>
        /// Parsing is the same as in ProcessaDeclaracaoReinf, and a new Reinf object is built and
        /// disposed for the call.
        /// </summary>
        public Services.WS.REINF.RetornoWSDrateVio ConsultaRetornoFechamento(string chaveAcessoWS, string grupo, string empresa, string idDeclaracao, string codigoUsuario)
        {
            using (Repositorio.Services.SolreZo.Reinf re = new Repositorio.Services.SolreZo.Reinf(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return re.ConsultaRetornoFechamento(chaveAcessoWS, int.Parse(grupo), int.Parse(empresa), long.Parse(idDeclaracao), long.Parse(codigoUsuario));
        }

        #endregion

        #region SolriRa
        /// <summary>
        /// The SolriRa methods follow the same pattern with p-prefixed parameters. Here
        /// pCnpjCpfCodigo is forwarded as text and the other four values are parsed as int.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSMotorista CadastrarMotorista(string pGrupo, string pEmpresa, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.CadastrarMotorista(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGR), pCnpjCpfCodigo, int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// pPlaca is the only argument forwarded unparsed; the other four follow
        /// CadastrarMotorista.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSVeiculo CadastrarVeiculo(string pGrupo, string pEmpresa, string pIdGR, string pPlaca, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.CadastrarVeiculo(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGR), pPlaca, int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// Unlike pPlaca and pCnpjCpfCodigo in the sibling methods, pTrajeto is parsed as int, so
        /// it must be numeric text.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSRota CadastrarRota(string pGrupo, string pEmpresa, string pIdGR, string pTrajeto, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.CadastrarRota(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGR), int.Parse(pTrajeto), int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// pSequenciaGR is parsed as long and pJustificativa is passed through. This call takes no
        /// grupo or empresa.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSDrateVio CancelarGerenciamentoRisco(string pSequenciaGR, string pJustificativa)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.CancelarGerenciamentoRisco(long.Parse(pSequenciaGR), pJustificativa);
        }

        /// <summary>
        /// pID uses long.Parse, so "" throws FormatException and null throws ArgumentNullException
        /// before the service method runs.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSDrateVio CancelarPreGerenciamentoRisco(string pID)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.CancelarPreGerenciamentoRisco(long.Parse(pID));
        }

        /// <summary>
        /// Takes a single long argument, parsed the same way as in CancelarGerenciamentoRisco.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSDrateVio EnviarGerenciamentoRisco(string pSequenciaGR)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.EnviarGerenciamentoRisco(long.Parse(pSequenciaGR));
        }

        /// <summary>
        /// Takes a single long argument, parsed the same way as pSequenciaGR in
        /// EnviarGerenciamentoRisco.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSDrateVio ConsultarStatusGerenciamentoRisco(string pSequenciaGR)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.ConsultarStatusGerenciamentoRisco(long.Parse(pSequenciaGR));
        }

        /// <summary>
        /// Takes the same single long pID as CancelarPreGerenciamentoRisco.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSDrateVio EnviarPreGerenciamentoRisco(string pID)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.EnviarPreGerenciamentoRisco(long.Parse(pID));
        }

        /// <summary>
        /// Same five-argument shape and parsing as CadastrarMotorista; only the service method
        /// differs.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSMotorista PesquisarMotorista(string pGrupo, string pEmpresa, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.PesquisarMotorista(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGR), pCnpjCpfCodigo, int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// Same shape and parsing as CadastrarVeiculo, with pPlaca forwarded as text.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSVeiculo PesquisarVeiculo(string pGrupo, string pEmpresa, string pIdGR, string pPlaca, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.PesquisarVeiculo(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGR), pPlaca, int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// Argument handling is the same as in PesquisarMotorista.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSMotorista ConsultarResultadoPesquisaMotorista(string pGrupo, string pEmpresa, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.ConsultarResultadoPesquisaMotorista(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGR), pCnpjCpfCodigo, int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// Argument handling is the same as in PesquisarVeiculo.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSVeiculo ConsultarResultadoPesquisaVeiculo(string pGrupo, string pEmpresa, string pIdGR, string pPlaca, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.ConsultarResultadoPesquisaVeiculo(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGR), pPlaca, int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// Returns the service's RetornoWSDocumento for a pSequenciaGR parsed as long.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSDocumento DownloadImpressaoGerenciamentoRisco(string pSequenciaGR)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.DownloadImpressaoGerenciamentoRisco(long.Parse(pSequenciaGR));
        }

        /// <summary>
        /// pCodigoPesquisaConsulta stays text, while grupo, empresa, pIdGerenciadoraRisco and
        /// pCodigoUsuario are parsed as int.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSDocumento DownloadImpressaoDocumentoPesquisa(string pGrupo, string pEmpresa, string pIdGerenciadoraRisco, string pCodigoPesquisaConsulta, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.DownloadImpressaoDocumentoPesquisa(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGerenciadoraRisco), pCodigoPesquisaConsulta, int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// Six arguments are parsed as int, pTestarSensorTemperatura among them, so that flag takes
        /// numeric text and "true" throws FormatException. pDtAgendamento, pVeiculo and the three
        /// pCarreta values stay strings.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSVeiculo IncluirCheckList(string pGrupo, string pEmpresa, string pIdGerenciadoraRisco, string pTipoCheckList, string pDtAgendamento, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pTestarSensorTemperatura, string pCodigoUsuario)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.IncluirCheckList(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pIdGerenciadoraRisco), int.Parse(pTipoCheckList), pDtAgendamento, pVeiculo, pCarreta1, pCarreta2, pCarreta3, int.Parse(pTestarSensorTemperatura), int.Parse(pCodigoUsuario));
        }

        /// <summary>
        /// Takes a single argument, parsed with long.Parse.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSVeiculo GerarResultadoCheckList(string pIdGerarResultadoCheckList)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.GerarResultadoCheckList(long.Parse(pIdGerarResultadoCheckList));
        }

        /// <summary>
        /// Only six of the 26 arguments are parsed as int: the four organisational codes, pIdGR and
        /// pCodigoUsuario. The rest go through as strings, including numeric-looking ones such as
        /// pCarga_valor and the pQtd_ counts, so their format is not checked here. Because so many
        /// are positional strings, swapping two of them still compiles.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSMotorista PesquisarMotoristaFicha(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pCarga_tipo, string pCarga_valor, string pPais_origem, string pUf_origem, string pCidade_origem, string pPais_destino, string pUf_destino, string pCidade_destino, string pFoi_vitima_de_roubo, string pJa_sofreu_acidente, string pTransportou_empresa, string pCnpj_embarcador, string pQtd_vezes_roubado, string pQtd_acidentes, string pQtd_tempo_transportou_empresa)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.PesquisarMotoristaFicha(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pIdGR), pCnpjCpfCodigo, int.Parse(pCodigoUsuario), pVeiculo, pCarreta1, pCarreta2, pCarreta3, pCarga_tipo, pCarga_valor, pPais_origem, pUf_origem, pCidade_origem, pPais_destino, pUf_destino, pCidade_destino, pFoi_vitima_de_roubo, pJa_sofreu_acidente, pTransportou_empresa, pCnpj_embarcador, pQtd_vezes_roubado, pQtd_acidentes, pQtd_tempo_transportou_empresa);
        }

        /// <summary>
        /// Takes the first 19 parameters of PesquisarMotoristaFicha in the same order, with the
        /// same six parsed as int.
        /// </summary>
        public Services.WS.SolriRa.RetornoWSMotorista ConsultarResultadoPesquisaMotoristaFicha(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pCarga_tipo, string pCarga_valor, string pPais_origem, string pUf_origem, string pCidade_origem, string pPais_destino, string pUf_destino, string pCidade_destino)
        {
            using (Repositorio.Services.SolreZo.SolriRa ar =
                new Repositorio.Services.SolreZo.SolriRa(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ar.ConsultarResultadoPesquisaMotoristaFicha(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pIdGR), pCnpjCpfCodigo, int.Parse(pCodigoUsuario), pVeiculo, pCarreta1, pCarreta2, pCarreta3, pCarga_tipo, pCarga_valor, pPais_origem, pUf_origem, pCidade_origem, pPais_destino, pUf_destino, pCidade_destino);
        }

        #endregion


        #region GNRE

        /// <summary>
        /// numeroLote is parsed with Int32.Parse, so unlike the lot numbers in the DrateVio and
        /// Reinf calls it must fit in int. "3000000000" throws OverflowException here.
        /// </summary>
        public Services.WS.GNRE.RetornoWSDrateVio ProcessaLoteGNRE(string chaveAcessoWS, string grupo, string empresa, string uf, string numeroLote)
        {
            using (Repositorio.Services.SolreZo.GNRE gnre = new Repositorio.Services.SolreZo.GNRE(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return gnre.ProcessarLoteGNRE(chaveAcessoWS, int.Parse(grupo), int.Parse(empresa), uf, Int32.Parse(numeroLote));
        }

        #endregion GNRE

        #region Interno

        /// <summary>
        /// Takes no arguments and returns the certificate list as the Interno service builds it.
        /// </summary>
        public List<Repositorio.Services.WS.Interno.Certificado> GetCertificados()
        {
            using (Repositorio.Services.SolreZo.Interno interno = new Repositorio.Services.SolreZo.Interno(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return interno.GetCertificados();
        }

        #endregion

        #region Averbacao

        /// <summary>
        /// pSequenciaAverbacao is parsed as long, grupo and empresa as int, and pChaveAcessoWS is
        /// forwarded unchanged.
        /// </summary>
        public Repositorio.Services.WS.Averbacao.RetornoWSDrateVio Averbar(string pChaveAcessoWS, string pGrupo, string pEmpresa, string pSequenciaAverbacao)
        {
            using (Repositorio.Services.SolreZo.Averbacao ave = new Repositorio.Services.SolreZo.Averbacao(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return ave.Averbar(pChaveAcessoWS , int.Parse(pGrupo), int.Parse(pEmpresa), long.Parse(pSequenciaAverbacao));
        }

        #endregion

        #region NFSe

        /// <summary>
        /// All seven arguments are parsed as int, so any non-numeric one stops the call with
        /// FormatException before the NFSe service runs.
        /// </summary>
        public Services.WS.NFSe.RetornoNFSe Enviar(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorNumero, string pSerie, string pNumero)
        {
            using (Repositorio.Services.SolreZo.NFSe nfse = new Repositorio.Services.SolreZo.NFSe(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return nfse.Enviar(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorNumero), int.Parse(pSerie), int.Parse(pNumero));
        }

        /// <summary>
        /// Argument handling is the same as in Enviar; only the service method differs.
        /// </summary>
        public Services.WS.NFSe.RetornoNFSe ProcessarRetornoNFSe(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorNumero, string pSerie, string pNumero)
        {
            using (Repositorio.Services.SolreZo.NFSe nfse = new Repositorio.Services.SolreZo.NFSe(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return nfse.ProcessarRetornoNFSe(int.Parse(pGrupo), int.Parse(pEmpresa), int.Parse(pFilial), int.Parse(pUnidade), int.Parse(pDiferenciadorNumero), int.Parse(pSerie), int.Parse(pNumero));
        }

        /// <summary>
        /// Takes a single pID, parsed with long.Parse.
        /// </summary>
        public Services.WS.NFSe.RetornoNFSe ImportarXMLNFSeTerceiroMigrate(string pID)
        {
            using (Repositorio.Services.SolreZo.NFSe nfse = new Repositorio.Services.SolreZo.NFSe(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return nfse.ImportarXMLNFSeTerceiroMigrate(long.Parse(pID));
        }

        #endregion
    }
}
