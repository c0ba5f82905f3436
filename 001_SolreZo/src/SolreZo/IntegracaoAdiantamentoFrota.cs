/*
 * Exposes four operations of the Repositorio IntegracaoAdiantamentoFrota service, building a new
 * instance per call from the Startup parameters. Group, company, branch, unit and user are parsed
 * as Int32 and the PEF sequence as Int64. A value that is not numeric or falls outside those
 * ranges throws before the service runs.
 */
using System;
using System.Collections.Generic;
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota;

namespace SolreZo
{
    public class IntegracaoAdiantamentoFrota : Startup, IIntegracaoAdiantamentoFrota
    {
        /// <summary>
        /// Sending needs only group, company and the sequence, with no branch or unit.
        /// </summary>
        public RetornoWSAdiantamentoFrota EnviarAdiantamentoFrotaPropria(String grupo, String empresa, String sequenciaPEF)
        {
            return new Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota.IntegracaoAdiantamentoFrota(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).EnviarAdiantamentoFrotaPropria(Int32.Parse(grupo), Int32.Parse(empresa), Int64.Parse(sequenciaPEF));
        }

        /// <summary>
        /// Returns the list of results that the service builds for the advances marked by the given
        /// user.
        /// </summary>
        public List<RetornoWSAdiantamentoFrota> PagarAdiantamentoFrotaPropriaMarcadas(String grupo, String empresa, String filial, String unidade, String usuarioMark)
        {
            return new Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota.IntegracaoAdiantamentoFrota(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).PagarAdiantamentoFrotaPropriaMarcadas(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int32.Parse(usuarioMark));
        }

        public RetornoWSAdiantamentoFrota ConsultarSituacaoAdiantamentoFrotaPropria(String grupo, String empresa, String filial, String unidade, String sequenciaPEF)
        {
            return new Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota.IntegracaoAdiantamentoFrota(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ConsultarSituacaoAdiantamentoFrotaPropria(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int64.Parse(sequenciaPEF));
        }

        /// <summary>
        /// Pays a single advance, identified by the same five keys as the status query.
        /// </summary>
        public RetornoWSAdiantamentoFrota PagarAdiantamentoFrotaPropria(String grupo, String empresa, String filial, String unidade, String sequenciaPEF)
        {
            return new Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota.IntegracaoAdiantamentoFrota(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).PagarAdiantamentoFrotaPropria(Int32.Parse(grupo), Int32.Parse(empresa), Int32.Parse(filial), Int32.Parse(unidade), Int64.Parse(sequenciaPEF));
        }
    }
}
