/*
 * Ends, through fnc_usercontrolFuncao, each row returned for a user whose tempo_conexao has
 * reached a time limit, and declares plain result holders. ProcessarControleUsuario takes the
 * context from the given Transacao and runs Executar for pUser. It calls Encerrar with the pid of
 * each row at or over pTempoQuery, inside one using block that disposes the function object
 * afterwards. Any exception is written to the supplied log instead of propagating.
 */
using System;
using System.Collections.Generic;
using Repositorio.Entidades;
using Repositorio.DAL;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.Maintenance;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Repositorios;
using System.Security.Principal;
using Repositorio.Util;
using Repositorio.Services.TaltaRix.TelnetoIntegra;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Members are numbered from 1, so the enum's default value 0 matches none of them.
        /// </summary>
        private enum enumAcaoRemoverArquivo
        {
            Exportacaoarquivo_arquivobinario_Enviados_Com_Sucesso = 1,
            Exportacaoarquivo_arquivobinario_Com_Erro = 2,
            Preexportacaoarquivo_composicao_arquivo_Com_Erro = 3,
        }

        /// <summary>
        /// The body contains no await, so the whole loop runs synchronously on the caller's thread
        /// before the method returns, and the catch keeps failures from reaching the caller.
        /// </summary>
        private async void ProcessarControleUsuario(Transacao pTransacao, string pUser, int pTempoQuery, LogIncluir plog)
        {
            try
            {
                using (fnc_usercontrolFuncao usercontrol = new fnc_usercontrolFuncao(pTransacao.getContext()))
                {
                    foreach (Repositorio.Entidades.Funcoes.fnc_usercontrol p in usercontrol.Executar(pUser))
                    {

                        // The limit is inclusive: with pTempoQuery 60, rows with tempo_conexao 60
                        // or 61 are ended and 59 is left.
                        if (p.tempo_conexao >= pTempoQuery)
                        {
                            usercontrol.Encerrar(p.pid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarControleUsuario  ", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

    }

    public class retGerarArquivo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string nomearquivo { get; set; }
        public byte[] conteudoarquivo { get; set; }
        public string linkarquivo { get; set; }
        public string extensao { get; set; }
        public int tamanho { get; set; }
        public bool arquivovazio { get; set; }
        public List<exportacaodocumento_destino_horario_status_parametro> lstParametros { get; set; }
        /// <summary>
        /// These are nullable so callers can tell an absent lot group, company or sequence from
        /// zero.
        /// </summary>
        public int? grupoEdiLote { get; set; }
        public int? empresaEdiLote { get; set; }
        public long? sequenciaEdiLote { get; set; }
    }

    public class retProcessarRegistro
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string idmensagem { get; set; }
    }
}
