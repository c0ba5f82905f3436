/*
 * Drives electronic quotations and portal users. Each method parses its text arguments, creates a
 * Repositorio.Services.SolreZo.CotacaoEletronica from the inherited system parameters and event
 * log settings, calls one method and returns its result. Each call wraps the disposable service in
 * a using block, so it is disposed as soon as the result is returned or the call throws.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System;
using Repositorio.Services.SolreZo;
using Services.WS.CotacaoEletronica;

namespace SolreZo
{
    public class CotacaoEletronica : Startup, ICotacaoEletronica
    {
        /// <summary>
        /// Group and company are parsed as Int32 and the quotation id as Int64. Non-numeric or
        /// out-of-range text throws FormatException or OverflowException before the service method
        /// runs.
        /// </summary>
        public RetornoWSCotacaoEletronico EnviarCotacaoEletronica(string pGrupo, string pEmpresa, string pIDCotacaoEletronica)
        {
            using (Repositorio.Services.SolreZo.CotacaoEletronica objCotacaoEletronica = new Repositorio.Services.SolreZo.CotacaoEletronica(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
            {
                return objCotacaoEletronica.EnviarCotacaoEletronica(Int32.Parse(pGrupo), Int32.Parse(pEmpresa), Int64.Parse(pIDCotacaoEletronica));
            }
        }

        public RetornoWSCotacaoEletronico ConsultarCotacaoEletronica(string pGrupo, string pEmpresa, string pIDCotacaoEletronica)
        {
            using (Repositorio.Services.SolreZo.CotacaoEletronica objCotacaoEletronica = new Repositorio.Services.SolreZo.CotacaoEletronica(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
            {
                return objCotacaoEletronica.ConsultarCotacaoEletronica(Int32.Parse(pGrupo), Int32.Parse(pEmpresa), Int64.Parse(pIDCotacaoEletronica));
            }
        }

        /// <summary>
        /// Approval, and closing below, receive only a user code, with no group, company or
        /// quotation id.
        /// </summary>
        public RetornoWSCotacaoEletronico AprovarCotacaoEletronica(string pCodigoUsuarioMark)
        {
            using (Repositorio.Services.SolreZo.CotacaoEletronica objCotacaoEletronica = new Repositorio.Services.SolreZo.CotacaoEletronica(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
            {
                return objCotacaoEletronica.AprovarCotacaoEletronica(Int32.Parse(pCodigoUsuarioMark));
            }
        }

        public RetornoWSCotacaoEletronico FecharCotacaoEletronica(string pUsuarioMark)
        {
            using (Repositorio.Services.SolreZo.CotacaoEletronica objCotacaoEletronica = new Repositorio.Services.SolreZo.CotacaoEletronica(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
            {
                return objCotacaoEletronica.FecharCotacaoEletronica(Int32.Parse(pUsuarioMark));
            }
        }

        public RetornoWSUsuarioPortal CadastrarAtualizarUsuarioPortal(string pGrupo, string pEmpresa, string pIDUsuarioCompradorPortal)
        {
            using (Repositorio.Services.SolreZo.CotacaoEletronica objCotacaoEletronica = new Repositorio.Services.SolreZo.CotacaoEletronica(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
            {
                return objCotacaoEletronica.CadastrarAtualizarUsuarioPortal(Int32.Parse(pGrupo), Int32.Parse(pEmpresa), Int64.Parse(pIDUsuarioCompradorPortal));
            }
        }

        /// <summary>
        /// The order code is forwarded as text without parsing.
        /// </summary>
        public RetornoWSCotacaoEletronico AtualizarPedidoParaEntregue(string pCodigoPedido)
        {
            using (Repositorio.Services.SolreZo.CotacaoEletronica objCotacaoEletronica = new Repositorio.Services.SolreZo.CotacaoEletronica(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
            {
                return objCotacaoEletronica.AtualizarPedidoParaEntregue(pCodigoPedido);
            }
        }
    }
}
