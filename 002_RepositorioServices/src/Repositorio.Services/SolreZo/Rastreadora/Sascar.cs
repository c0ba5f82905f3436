/*
 * Fetches the keyboard macros of a Sascar account from the Sascar SOAP webservice and records each
 * one through a database function, with the database work sharing one Transacao context.
 * Connection data come first from a database function for the group, company and tracker: URL,
 * credentials, an optional proxy and a pending new password. When a new password is pending,
 * TrocarSenhaSascar tries to change it on the webservice and, on success, stores it in the tracker
 * configuration. The senhaAtualizada field carries that outcome back so the macro request uses the
 * matching password. Errors are logged and returned in the result rather than thrown.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.SolreZo.Rastreadora;
using Repositorio.Entidades.Funcoes;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;
using System.Net;
using Services.WS.Sascar;

namespace Repositorio.Services.SolreZo.Rastreadora
{
    public class Sascar
    {
        private string EventoWindowsLog = null;
        private string EventoWindowsFonte = null;
        private LogIncluir log;
        /// <summary>
        /// Set by TrocarSenhaSascar and read by ObterMacros right after that call; ObterMacros
        /// resets it before each attempt so a success from an earlier call on the same instance is
        /// not reused.
        /// </summary>
        private bool senhaAtualizada = false;

        public Sascar(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            log = plog;

        }

        /// <summary>
        /// Returns Sucesso true whenever the webservice returns a macro array, even an empty one; a
        /// null array or any earlier failure gives Sucesso false with the exception message.
        /// </summary>
        public RetRastreadora ObterMacros(int pGrupo, int pEmpresa, int pIdRastreadora, int pTeclado)
        {
            RetRastreadora ret = new RetRastreadora();
            fnc_geradados_macrorastreadora geradados = new fnc_geradados_macrorastreadora();
            ret.Sucesso = true;

            try
            {
                using (Transacao transacao = new Transacao())
                {
                    // Routes the transaction's logging through the shared logger's GravaLog.
                    transacao.SetProcedureLog(log.GravaLog);

                    using (fnc_geradados_macrorastreadoraFuncao cmd = new fnc_geradados_macrorastreadoraFuncao(transacao.getContext()))
                    {
                        // Reads the configuration for this group, company and tracker on the
                        // transaction's context; the function's error flag is turned into an
                        // exception carrying the function's message.
                        geradados = cmd.Executar(pGrupo, pEmpresa, pIdRastreadora);
                        if (geradados.erro)
                            throw new Exception("Erro ao obter os dados: " + geradados.mensagem);
                    }

                    if (String.IsNullOrEmpty(geradados.urlProducao))
                        throw new Exception("Url webservice sascar não definida.");
                    // Both user and password are required; either one empty aborts before any
                    // webservice call.
                    if (String.IsNullOrEmpty(geradados.usuario) || String.IsNullOrEmpty(geradados.senha))
                        throw new Exception("Usuário ou senha não definida nas configurações da rastreadora.");
                    // Defaults to the stored password; it is swapped for novaSenha only when the
                    // webservice confirmed the change.
                    string senhaWS = geradados.senha;
                    if (!String.IsNullOrEmpty(geradados.novaSenha))
                    {
                        senhaAtualizada = false;
                        // TrocarSenhaSascar never throws, because it logs its own failures; a
                        // failed change leaves senhaAtualizada false, and the stored password is
                        // used.
                        TrocarSenhaSascar(geradados.urlProducao, geradados.enderecoServidorProxy, geradados.portaServidorProxy,
                                            geradados.usuarioServidorProxy, geradados.senhaServidorProxy, geradados.usuario, geradados.senha, geradados.novaSenha, geradados.idRastreadoraConfiguracao);
                        if (senhaAtualizada)
                            senhaWS = geradados.novaSenha;
                    }

                    using (SasIntegraWSService ws = new SasIntegraWSService())
                    {
                        ws.Url = geradados.urlProducao;

                        //proxy
                        if (geradados.enderecoServidorProxy != null && geradados.enderecoServidorProxy.Length > 0)
                        {
                            // The proxy is used only when an address is configured, and
                            // credentials are attached only when a proxy user name is set.
                            WebProxy myProxy = new WebProxy(geradados.enderecoServidorProxy, geradados.portaServidorProxy);
                            if (geradados.usuarioServidorProxy.Length > 0)
                            {
                                myProxy.Credentials = new NetworkCredential(geradados.usuarioServidorProxy, geradados.senhaServidorProxy);
                            }
                            ws.Proxy = myProxy;
                        }

                        //0 – TECLA, 1 - TECLADO 
                        tipoTeclado tpTeclado = pTeclado == 1 ? tipoTeclado.Item1 : tipoTeclado.Tecla;
                        // Sends the account user, the password chosen above and the keyboard type
                        // through the URL and proxy set on ws.
                        macroTd50Tmcd[] macros = ws.obterMacroTd50Tmcd(geradados.usuario, senhaWS, tpTeclado, true);

                        if (macros != null)
                        {

                            // An empty array skips processing and the method still returns
                            // success.
                            if (macros.Count() > 0)
                            {
                                // True only for the first macro passed to the processing function
                                // and false for all later ones; with three macros the flags sent
                                // are true, false, false.
                                Boolean pPrimeiraExecucaoRastreadora = true;

                                //Inclui as novas macros
                                foreach (macroTd50Tmcd macro in macros)
                                {
                                    // Each macro gets a new function command on the same
                                    // transaction context as the configuration read.
                                    using (fnc_processa_macrosrastreadoraFuncao cmdMacros = new fnc_processa_macrosrastreadoraFuncao(transacao.getContext()))
                                    {
                                        fnc_processa_macrosrastreadora macroRetorno = cmdMacros.Executar(pIdRastreadora, macro.idMacroTd50Tmcd, macro.nome, pPrimeiraExecucaoRastreadora);
                                        // A failing macro throws and stops the loop, so the
                                        // remaining macros are not sent.
                                        if (macroRetorno.erro)
                                            throw new Exception("Erro ao processar as macros: " + geradados.mensagem);

                                        if (pPrimeiraExecucaoRastreadora)
                                            pPrimeiraExecucaoRastreadora = false;
                                    }
                                }

                            }

                        }
                        else
                            throw new Exception("Não foi encontrado macros para o teclado selecionado.");

                    }
                    return ret;

                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ObterMacros", ex, true, EventoWindowsLog, EventoWindowsFonte);
                ret.Sucesso = false;
                // Only the outer exception's message is returned here, unlike the inner-message
                // preference in Rastreadora.
                ret.MensagemErro = ex.Message.ToString();
                return ret;
            }
        }

        /// <summary>
        /// Tries to replace the webservice password with pNovaSenha using its own
        /// SasIntegraWSService and Transacao; it reports the outcome only through senhaAtualizada
        /// and never lets an exception escape.
        /// </summary>
        private void TrocarSenhaSascar(String pUrlProducao, String pEndServidorProxy, int pPortaServidorProxy, String pUsuarioServidorProxy, String pSenhaServidorProxy, String pUsuarioWS, String pSenhaWS, string pNovaSenha, int pIdRastreadoraConfiguracao)
        {
            using (SasIntegraWSService ws = new SasIntegraWSService())
            {
                try
                {
                    using (Transacao transacao = new Transacao())
                    {
                        transacao.SetProcedureLog(log.GravaLog);

                        ws.Url = pUrlProducao;

                        //proxy
                        if (pEndServidorProxy != null && pEndServidorProxy.Length > 0)
                        {
                            WebProxy myProxy = new WebProxy(pEndServidorProxy, pPortaServidorProxy);

                            if (pUsuarioServidorProxy.Length > 0)
                            {
                                myProxy.Credentials = new NetworkCredential(pUsuarioServidorProxy, pSenhaServidorProxy);
                            }

                            ws.Proxy = myProxy;
                        }

                        //Troca a senha caso ela seja inválida.
                        //Tipo de retorno: String
                        //Valor: "Login Atualizado com Sucesso! Agora o webservice já esta pronto para utilizacao!"
                        //Excessões/Mensagens: "Não existe nova senha de login para ser atualizada." Surge caso antes desta chamada não tenha sido feita um chamada de servico de obterLoginSite p/ preencher a nova senha.
                        if (ws.atualizarSenha(pUsuarioWS, pSenhaWS, pNovaSenha) == "Login Atualizado com Sucesso! Agora o webservice já esta pronto para utilizacao!")
                        {
                            // Success is recognised only by an exact match of the returned text;
                            // any other reply takes the else branch.
                            senhaAtualizada = true;
                            String msg_atualizarsenha = "Senha atualizada com sucesso.";
                            log.GravarLog(enuTipoLog.Debug, ToString() + ".TrocarSenhaSascar", "TrocarSenhaSascar: " + msg_atualizarsenha, (string)null);

                            // Once the webservice accepts the change, the new password is written
                            // to the configuration row identified by pIdRastreadoraConfiguracao.
                            using (fnc_atualizasenha_rastreadoraconfiguracaoFuncao cmdSenha = new fnc_atualizasenha_rastreadoraconfiguracaoFuncao(transacao.getContext()))
                            {
                                //atualiza a senha na tabela RastreadoraConfiguracao
                                fnc_atualizasenha_rastreadoraconfiguracao senha = cmdSenha.Executar(pIdRastreadoraConfiguracao, pNovaSenha);
                                if (senha.erro)
                                    throw new Exception("Ocorreu um erro ao tentar trocar a senha: " + senha.mensagem);
                            }

                        }
                        else
                        {
                            // A rejected change is logged at debug level only, leaving
                            // senhaAtualizada false.
                            String msg_atualizarsenha = "Não conseguiu trocar a senha.";
                            log.GravarLog(enuTipoLog.Debug, ToString() + ".TrocarSenhaSascar", "TrocarSenhaSascar: " + msg_atualizarsenha, (string)null);
                        }
                        
                    }
                }
                catch(Exception ex)
                {
                    // Errors from the webservice call or the database update are logged and
                    // swallowed; senhaAtualizada keeps whatever value it had when the error
                    // occurred.
                    log.GravarLog(enuTipoLog.Error, ToString() + ".TrocarSenhaSascar", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    return;
                }
                

            }
        }
    }
}
