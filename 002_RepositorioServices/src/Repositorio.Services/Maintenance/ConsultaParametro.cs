/*
 * Reads each service's configuration parameters from a parameter table and runs a few maintenance
 * actions for that service. A missing parameter is inserted with its default value (unless the
 * caller opts out), and the stored text is converted to a typed value according to
 * enuFormatoCampo. The list variant keeps a parent row for metadata and one row per value in a
 * companion list table. All data objects are built on the optional external DbContext when one was
 * given. The flag set by SetAtualizarInformacoesServico is shared with every later RetornaValor
 * and RetornaValorLista call on the same instance, so it must be set before those calls to have
 * any effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Helpers.Enums;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Inherits Enums so the nested enums such as enuFormatoCampo can be used here without
    /// qualification.
    /// </summary>
    public class ConsultaParametro : Enums
    {
        /// <summary>
        /// When not null, every repository and function object is constructed on this context
        /// instead of opening its own; null means each object uses its default constructor.
        /// </summary>
        private System.Data.Entity.DbContext ctxExterno;
        /// <summary>
        /// Set only by SetAtualizarInformacoesServico. When true, lookups of existing parameters
        /// overwrite their metadata. When false, RetornaValor applies the automatic turn-off rule
        /// for log parameters instead.
        /// </summary>
        private bool bAtualizarInformacoesServico;

        #region Realiza a rotina de consultas de parametros

        /// <summary>
        /// A plain new ConsultaParametro() binds here rather than to the optional-argument
        /// constructor, leaving ctxExterno null.
        /// </summary>
        public ConsultaParametro()
        {
        }

        /// <summary>
        /// Passing null is equivalent to the parameterless constructor; each created repository
        /// then opens its own connection.
        /// </summary>
        public ConsultaParametro(System.Data.Entity.DbContext pctxExterno = null)
        {
            this.ctxExterno = pctxExterno;
        }

        /// <summary>
        /// Stores the flag in memory, and only when it is true touches the database. It first
        /// deletes the listed parameters, then writes "false" to the stored
        /// AtualizarInformacoesServico parameter. The in-memory flag stays true for the rest of
        /// this instance's calls even though the stored value is now "false". With false, nothing
        /// is read or written.
        /// </summary>
        public void SetAtualizarInformacoesServico(int pCodigoServico, bool pAtualizarInformacoesServico, List<string> pParametroRemover = null)
        {
            this.bAtualizarInformacoesServico = pAtualizarInformacoesServico;

            if (this.bAtualizarInformacoesServico)
            {
                try
                {
                    using (gerenciamentoservico_parametroRepositorio gerenciamentoservico_parametroRepositorio = (this.ctxExterno == null ? new gerenciamentoservico_parametroRepositorio() : new gerenciamentoservico_parametroRepositorio(this.ctxExterno)))
                    {
                        // Remove os parâmetros
                        if (pParametroRemover != null)
                        {
                            foreach (string parametro in pParametroRemover)
                            {
                                // The existence check makes names that are not registered for this
                                // service a no-op; each deletion is saved on its own, so earlier
                                // deletions persist if a later one fails.
                                if (gerenciamentoservico_parametroRepositorio.Find(pCodigoServico, parametro) != null)
                                {
                                    gerenciamentoservico_parametroRepositorio.Excluir(x => x.codigoservico == pCodigoServico && x.nomeparametro == parametro);
                                    gerenciamentoservico_parametroRepositorio.SaveAll();
                                }
                            }
                        }

                        // Desabilita a atualização das informações
                        gerenciamentoservico_parametro dadosAtualizarInformacoesServico = gerenciamentoservico_parametroRepositorio.Find(pCodigoServico, "AtualizarInformacoesServico");
                        // If the AtualizarInformacoesServico row does not exist it is not created;
                        // only an existing row is switched off.
                        if (dadosAtualizarInformacoesServico != null)
                        {
                            dadosAtualizarInformacoesServico.valorparametro = "false";
                            // The column list limits the update to valorparametro, leaving the
                            // other columns of the row untouched.
                            gerenciamentoservico_parametroRepositorio.Atualizar(dadosAtualizarInformacoesServico, new string[] { "valorparametro" });
                            gerenciamentoservico_parametroRepositorio.SaveAll();
                        }

                        gerenciamentoservico_parametroRepositorio.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Runs the fnc_schema_manutencao procedure only when the global database type is
        /// SqlServer; for any other type the method does nothing. The same global condition is
        /// checked again in finally so that disposal matches creation.
        /// </summary>
        public void VerificarSchemaManutencao()
        {
            fnc_schema_manutencaoFuncao funSchemaManutencao = null;

            try
            {
                if (Repositorio.Entidades.Helpers.Enums.Global.tipoBancoDados == TipoBancoDados.SqlServer)
                {
                    funSchemaManutencao = (this.ctxExterno == null ? new fnc_schema_manutencaoFuncao() : new fnc_schema_manutencaoFuncao(this.ctxExterno));
                    funSchemaManutencao.ExecuteProc("fnc_schema_manutencao");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (Repositorio.Entidades.Helpers.Enums.Global.tipoBancoDados == TipoBancoDados.SqlServer)
                {
                    funSchemaManutencao.Dispose();
                }
            }
        }

        /// <summary>
        /// Works in two phases. When pPrimeiraExecucao is true, it runs fnc_acao_servico with the
        /// service code as text (SQL Server only) and then stores "false" in the primeiraExecucao
        /// parameter; exceptions in this phase reach the caller. The second phase always runs and
        /// records the configured version and the operating system on the service row.
        /// </summary>
        public void AcaoPrimeiraExecucao(int pCodigoServico, bool pPrimeiraExecucao)
        {
            if (pPrimeiraExecucao)
            {
                fnc_schema_manutencaoFuncao funSchemaManutencao = null;
                gerenciamentoservico_parametroRepositorio gerenciamentoservico_parametroRepositorio = null;

                try
                {
                    if (Repositorio.Entidades.Helpers.Enums.Global.tipoBancoDados == TipoBancoDados.SqlServer)
                    {
                        funSchemaManutencao = (this.ctxExterno == null ? new fnc_schema_manutencaoFuncao() : new fnc_schema_manutencaoFuncao(this.ctxExterno));
                        // The procedure receives the service code converted to a string, e.g.
                        // service 14 is passed as "14".
                        funSchemaManutencao.ExecuteProc("fnc_acao_servico", pCodigoServico.ToString());
                    }

                    gerenciamentoservico_parametroRepositorio = (this.ctxExterno == null ? new gerenciamentoservico_parametroRepositorio() : new gerenciamentoservico_parametroRepositorio(this.ctxExterno));

                    gerenciamentoservico_parametro dadosPrimeiraExecucao = gerenciamentoservico_parametroRepositorio.Find(pCodigoServico, "primeiraExecucao");
                    // A missing primeiraExecucao row is not created, so only an existing flag is
                    // cleared.
                    if (dadosPrimeiraExecucao != null)
                    {
                        dadosPrimeiraExecucao.valorparametro = "false";
                        // Unlike the other updates in this class, no column list is passed here.
                        gerenciamentoservico_parametroRepositorio.Atualizar(dadosPrimeiraExecucao);
                        gerenciamentoservico_parametroRepositorio.SaveAll();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (Repositorio.Entidades.Helpers.Enums.Global.tipoBancoDados == TipoBancoDados.SqlServer)
                    {
                        funSchemaManutencao.Dispose();
                    }

                    gerenciamentoservico_parametroRepositorio.Dispose();
                }
            }

            try
            {
                // Any exception in this block, such as a service code with no row or a missing
                // setting, is swallowed by the empty catch, so version recording never fails the
                // caller.
                using (gerenciamentoservicoRepositorio gerenciamentoservicoRepositorio = (this.ctxExterno == null ? new gerenciamentoservicoRepositorio() : new gerenciamentoservicoRepositorio(this.ctxExterno)))
                {
                    gerenciamentoservico gerenciamentoservicoInfo = gerenciamentoservicoRepositorio.Find(pCodigoServico);
                    // The AppSettings indexer yields null for an absent "versao" key, and calling
                    // ToString on it throws; that throw lands in the empty catch and nothing is
                    // saved.
                    gerenciamentoservicoInfo.versao = System.Configuration.ConfigurationManager.AppSettings["versao"].ToString();
                    gerenciamentoservicoInfo.sistemaoperacional = this.ObterSistemaOperacional();

                    // Only a non-empty version causes the write, and then both versao and
                    // sistemaoperacional are updated together; the operating system text may be
                    // null if the WMI query failed.
                    if (!string.IsNullOrEmpty(gerenciamentoservicoInfo.versao))
                    {
                        gerenciamentoservicoRepositorio.Atualizar(gerenciamentoservicoInfo, new string[] { "versao", "sistemaoperacional" });
                        gerenciamentoservicoRepositorio.SaveAll();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Delegates to the update function with the service code and the optional date, passing
        /// null through unchanged. Errors are swallowed, so a failed update of the last run time
        /// never interrupts the caller.
        /// </summary>
        public void AtualizarDataUltimaExecucao(int pCodigoServico, DateTime? pDataUltimaExecucao = null)
        {
            try
            {
                using (fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao funcao = (this.ctxExterno == null ? new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao() : new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(this.ctxExterno)))
                {
                    funcao.Executar(pCodigoServico, pDataUltimaExecucao);
                }
            }
            catch { }
        }

        /// <summary>
        /// Metodo que retorna o valor de um parametro. Caso o parametro nao exista, retorna o valor padrao sem inserir no banco de dados
        /// </summary>
        /// <param name="nCodigoServico">Codigo do servico</param>
        /// <param name="FormatoCampo">Formato do campo para retornar na função</param>
        /// <param name="NomeParametro">Nome do parametro a ser consultado</param>
        /// <param name="ValorPadrao">Valor de retorno caso o parametro nao exista</param>
        /// <returns>Isso pode ser do tipo object e sera tratado de acordo com o FormatoCampo</returns>
        public object RetornaValor(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string ValorPadrao)
        {
            // Forwards with AdicionarBancoDados false and a null description and group, so a
            // missing parameter only yields ValorPadrao and no row is inserted. When the row
            // exists and the refresh flag is on, its description and group are overwritten with
            // null.
            return RetornaValor(nCodigoServico, FormatoCampo, NomeParametro, null, ValorPadrao, true, null, 0, 2, 0, false);
        }

        /// <summary>
        /// Visible, no group, and a missing parameter is inserted. The auto-disable settings
        /// default to 2 and 0, and they are only stored when the row is first created.
        /// </summary>
        public object RetornaValor(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, string ValorPadrao, int Ordenacao = 0, int DesabilitarAutomaticamente = 2, int HorasDesabilitarAutomaticamente = 0)
        {
            return RetornaValor(nCodigoServico, FormatoCampo, NomeParametro, DescricaoParametro, ValorPadrao, true, null, Ordenacao, DesabilitarAutomaticamente, HorasDesabilitarAutomaticamente);
        }

        /// <summary>
        /// Lets the caller choose visibility and whether a missing parameter is inserted. It always
        /// uses auto-disable 2, hours 0 and no group.
        /// </summary>
        public object RetornaValor(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, string ValorPadrao, bool Visivel, int Ordenacao = 0, bool AdicionarBancoDados = true)
        {
            return RetornaValor(nCodigoServico, FormatoCampo, NomeParametro, DescricaoParametro, ValorPadrao, Visivel, null, Ordenacao, 2, 0, AdicionarBancoDados);
        }

        /// <summary>
        /// Same as the visible overload but with a group name. The call binds to the full overload
        /// because Agrupador is a string, which rules out the int Ordenacao of the overload above.
        /// </summary>
        public object RetornaValor(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, string ValorPadrao, string Agrupador, int Ordenacao = 0)
        {
            return RetornaValor(nCodigoServico, FormatoCampo, NomeParametro, DescricaoParametro, ValorPadrao, true, Agrupador, Ordenacao);
        }

        /// <summary>
        /// Metodo que retorna o valor de um parametro. Para cada parametro que nao exista no implementa insere no banco de dados
        /// </summary>
        /// <param name="nCodigoServico">Codigo do servico</param>
        /// <param name="FormatoCampo">Formato do campo para retornar na função</param>
        /// <param name="NomeParametro">Nome do parametro a ser consultado</param>
        /// <param name="DescricaoParametro">Explicacao sobre para que serve o parametro a ser adicionado</param>
        /// <param name="ValorPadrao">Valor de retorno caso o parametro nao exista</param>
        /// <param name="Agrupador">Informe o nome do Agrupador que o parâmetro deve ficar</param>
        /// <returns>Isso pode ser do tipo object e sera tratado de acordo com o FormatoCampo</returns>
        public object RetornaValor(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, string ValorPadrao, bool Visivel, string Agrupador, int Ordenacao = 0, int DesabilitarAutomaticamente = 2, int HorasDesabilitarAutomaticamente = 0, bool AdicionarBancoDados = true)
        {
            // Starts as a plain object, so a FormatoCampo outside the six handled cases returns
            // this empty object rather than the stored text. The lookup has three outcomes: a
            // missing row returns the default, optionally inserting it; an existing row with the
            // refresh flag has its metadata rewritten; an existing row without the flag may be
            // turned off by the auto-disable rule.
            object returnValor = new object();
            string sValorRetorno;
            gerenciamentoservico_parametroRepositorio gerenciamentoservico_parametroRepositorio = null;

            try
            {
                gerenciamentoservico_parametroRepositorio = (this.ctxExterno == null ? new gerenciamentoservico_parametroRepositorio() : new gerenciamentoservico_parametroRepositorio(this.ctxExterno));

                // Matches on service code and exact parameter name. If duplicates exist, only the
                // first row the query returns is used.
                gerenciamentoservico_parametro gerenciamentoservico = gerenciamentoservico_parametroRepositorio.Get(x => x.codigoservico == nCodigoServico
                                                                                                                            && x.nomeparametro == NomeParametro)
                                                                                                                .FirstOrDefault();

                // Verifica na base se o parametro nao esta cadastrado
                // Caso conste, ele pega o valor dele
                if (gerenciamentoservico == null)
                {
                    if (AdicionarBancoDados)
                    {
                        // lista = 2 marks a single-valued parameter (RetornaValorLista writes 1).
                        // visivel is stored as 1 for visible and 2 for hidden, and dtinc records
                        // the creation time.
                        gerenciamentoservico_parametroRepositorio.Adicionar(new gerenciamentoservico_parametro()
                        {
                            codigoservico = nCodigoServico,
                            nomeparametro = NomeParametro,
                            descricaoparametro = DescricaoParametro,
                            formatoparametro = (int)FormatoCampo,
                            valorparametro = ValorPadrao,
                            lista = 2,
                            visivel = (Visivel) ? 1 : 2,
                            agrupador = Agrupador,
                            ordenacao = Ordenacao,
                            desabilitarautomaticamente = DesabilitarAutomaticamente,
                            horasdesabilitarautomaticamente = HorasDesabilitarAutomaticamente,
                            dtinc = DateTime.Now,
                        });

                        gerenciamentoservico_parametroRepositorio.SaveAll();
                        // The default is returned as given, without re-reading the inserted row.
                        sValorRetorno = ValorPadrao;
                    }
                    else
                    {
                        sValorRetorno = ValorPadrao;
                    }
                }
                else
                {
                    // Only metadata columns are rewritten; the stored value and the auto-disable
                    // settings are left as they are. Overloads that pass no description or group
                    // write null into those columns.
                    if (this.bAtualizarInformacoesServico)
                    {
                        gerenciamentoservico.descricaoparametro = DescricaoParametro;
                        gerenciamentoservico.formatoparametro = (int)FormatoCampo;
                        gerenciamentoservico.visivel = (Visivel) ? 1 : 2;
                        gerenciamentoservico.agrupador = Agrupador;
                        gerenciamentoservico.ordenacao = Ordenacao;

                        gerenciamentoservico_parametroRepositorio.Atualizar(gerenciamentoservico, new string[] { "descricaoparametro", "formatoparametro", "visivel", "agrupador", "ordenacao" });
                        gerenciamentoservico_parametroRepositorio.SaveAll();
                    }
                    else
                    {
                        // List.Contains compares case-sensitively, so only these four exact names
                        // are subject to automatic turn-off; "LogDebug", for example, would not
                        // match.
                        List<string> parametrosDesabilitarAutomatico = new List<string>() { "logDebug", "logError", "logWarning", "logSQL" };
                        // The rule applies only when desabilitarautomaticamente is 1; the default
                        // 2 that the overloads insert never triggers it.
                        if (parametrosDesabilitarAutomatico.Contains(gerenciamentoservico.nomeparametro) && gerenciamentoservico.desabilitarautomaticamente == 1)
                        {
                            // The fallback deadline lies ten minutes in the past, so a row missing
                            // either horasdesabilitarautomaticamente or dtalt is switched off on
                            // the first lookup.
                            DateTime dtUltimaAlteracao = DateTime.Now.AddMinutes(-10);
                            if (gerenciamentoservico.horasdesabilitarautomaticamente.HasValue)
                            {
                                if (gerenciamentoservico.dtalt.HasValue)
                                {
                                    // Deadline = last change + configured hours. For example,
                                    // dtalt 08:00 with 4 hours gives 12:00: a lookup at 11:59
                                    // keeps the value, while one at 12:01 stores "false". With 0
                                    // hours the deadline equals dtalt, so every later lookup
                                    // writes again.
                                    dtUltimaAlteracao = gerenciamentoservico.dtalt.Value.AddHours(gerenciamentoservico.horasdesabilitarautomaticamente.Value);
                                }
                            }
                            if (DateTime.Now > dtUltimaAlteracao)
                            {
                                gerenciamentoservico.valorparametro = "false";
                                // Resetting dtalt to now means the next deadline is counted from
                                // this write; the value stays "false" until someone changes it.
                                gerenciamentoservico.dtalt = DateTime.Now;
                                gerenciamentoservico_parametroRepositorio.Atualizar(gerenciamentoservico, new string[] { "valorparametro", "dtalt" });
                                gerenciamentoservico_parametroRepositorio.SaveAll();
                            }
                        }
                    }

                    // Read after the possible turn-off, so the caller already gets "false" on the
                    // same lookup that disabled it.
                    sValorRetorno = gerenciamentoservico.valorparametro;
                }

                // Convert treats a null string as 0, false, DateTime.MinValue or decimal 0. A
                // Boolean accepts only "True" or "False" in any case, so a stored "1" throws
                // FormatException to the caller. Numbers and dates are parsed with the current
                // culture.
                switch (FormatoCampo)
                {
                    case enuFormatoCampo.Varchar:
                        // Text passes through unchanged, so a null stored value is returned as
                        // null.
                        returnValor = Convert.ToString(sValorRetorno);
                        break;

                    case enuFormatoCampo.Integer:
                        returnValor = Convert.ToInt32(sValorRetorno);
                        break;

                    case enuFormatoCampo.Boolean:
                        returnValor = Convert.ToBoolean(sValorRetorno);
                        break;

                    case enuFormatoCampo.Numeric:
                        returnValor = Convert.ToDecimal(sValorRetorno);
                        break;

                    case enuFormatoCampo.DateTime:
                        returnValor = Convert.ToDateTime(sValorRetorno);
                        break;

                    case enuFormatoCampo.BigInt:
                        returnValor = Convert.ToInt64(sValorRetorno);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                gerenciamentoservico_parametroRepositorio.Dispose();
            }

            return returnValor;
        }

        /// <summary>
        /// Metodo que retorna o valor de um parametro de lista. Para cada parametro que nao exista no implementa insere no banco de dados
        /// </summary>
        /// <param name="nCodigoServico">Codigo do servico</param>
        /// <param name="FormatoCampo">Formato do campo para retornar na função</param>
        /// <param name="NomeParametro">Nome do parametro a ser consultado</param>
        /// <param name="DescricaoParametro">Explicacao sobre para que serve o parametro a ser adicionado</param>
        /// <param name="ValorPadrao">Valor de retorno caso o parametro nao exista</param>
        /// <returns>Tera que ser convertido depois</returns>
        public List<Object> RetornaValorLista(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, string ValorPadrao)
        {
            // A null or empty default becomes a null list, so a new parameter is created with no
            // list rows; otherwise the single value becomes a one-element list.
            List<string> lstValoresPadrao = null;
            if (!String.IsNullOrEmpty(ValorPadrao))
            {
                lstValoresPadrao = new List<string>();
                lstValoresPadrao.Add(ValorPadrao);
            }
            return RetornaValorLista(nCodigoServico, FormatoCampo, NomeParametro, DescricaoParametro, lstValoresPadrao, true, null);
        }
        /// <summary>
        /// Metodo que retorna o valor de um parametro de lista. Para cada parametro que nao exista no implementa insere no banco de dados
        /// </summary>
        /// <param name="nCodigoServico">Codigo do servico</param>
        /// <param name="FormatoCampo">Formato do campo para retornar na função</param>
        /// <param name="NomeParametro">Nome do parametro a ser consultado</param>
        /// <param name="DescricaoParametro">Explicacao sobre para que serve o parametro a ser adicionado</param>
        /// <param name="ValorPadrao">Valor de retorno caso o parametro nao exista</param>
        /// <returns>Tera que ser convertido depois</returns>
        public List<Object> RetornaValorLista(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, List<string> ValorPadrao)
        {
            // Visible and ungrouped, with the defaults supplied as a list.
            return RetornaValorLista(nCodigoServico, FormatoCampo, NomeParametro, DescricaoParametro, ValorPadrao, true, null);
        }
        /// <summary>
        /// Like the string overload above, but the caller chooses visibility.
        /// </summary>
        public List<Object> RetornaValorLista(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, string ValorPadrao, bool Visivel)
        {
            List<string> lstValoresPadrao = null;
            if (!String.IsNullOrEmpty(ValorPadrao))
            {
                lstValoresPadrao = new List<string>();
                lstValoresPadrao.Add(ValorPadrao);
            }
            return RetornaValorLista(nCodigoServico, FormatoCampo, NomeParametro, DescricaoParametro, lstValoresPadrao, Visivel, null);
        }
        /// <summary>
        /// Metodo que retorna o valor de um parametro de lista. Para cada parametro que nao exista no implementa insere no banco de dados
        /// </summary>
        /// <param name="nCodigoServico">Codigo do servico</param>
        /// <param name="FormatoCampo">Formato do campo para retornar na função</param>
        /// <param name="NomeParametro">Nome do parametro a ser consultado</param>
        /// <param name="DescricaoParametro">Explicacao sobre para que serve o parametro a ser adicionado</param>
        /// <param name="ValorPadrao">Valor de retorno caso o parametro nao exista</param>
        /// <param name="Agrupador">Informe o nome do Agrupador que o parâmetro deve ficar</param>
        /// <returns>Tera que ser convertido depois</returns>
        public List<Object> RetornaValorLista(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, string ValorPadrao, string Agrupador)
        {
            // Like the string overload above, but visible and with a group name.
            List<string> lstValoresPadrao = null;
            if (!String.IsNullOrEmpty(ValorPadrao))
            {
                lstValoresPadrao = new List<string>();
                lstValoresPadrao.Add(ValorPadrao);
            }
            return RetornaValorLista(nCodigoServico, FormatoCampo, NomeParametro, DescricaoParametro, lstValoresPadrao, true, Agrupador);
        }
        public List<Object> RetornaValorLista(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, List<string> ValorPadrao, string Agrupador)
        {
            // List defaults with a group; visibility is fixed to true.
            return RetornaValorLista(nCodigoServico, FormatoCampo, NomeParametro, DescricaoParametro, ValorPadrao, true, Agrupador);
        }
        /// <summary>
        /// Metodo que retorna o valor de um parametro de lista. Para cada parametro que nao exista no implementa insere no banco de dados
        /// </summary>
        /// <param name="nCodigoServico">Codigo do servico</param>
        /// <param name="FormatoCampo">Formato do campo para retornar na função</param>
        /// <param name="NomeParametro">Nome do parametro a ser consultado</param>
        /// <param name="DescricaoParametro">Explicacao sobre para que serve o parametro a ser adicionado</param>
        /// <param name="ValorPadrao">Valor de retorno caso o parametro nao exista</param>
        /// <param name="Agrupador">Informe o nome do Agrupador que o parâmetro deve ficar</param>
        /// <returns>Tera que ser convertido depois</returns>
        public List<Object> RetornaValorLista(int nCodigoServico, Enums.enuFormatoCampo FormatoCampo, string NomeParametro, string DescricaoParametro, List<string> ValorPadrao, bool Visivel, string Agrupador)
        {
            // The parent row holds only metadata (lista = 1); the values live in the list table,
            // one row per value keyed by service code and parameter name. Defaults are written
            // only when the parent row is created, so an existing parent with no list rows yields
            // an empty list. Values whose format is not among the six cases are skipped, not
            // added.
            List<Object> returnValor = new List<Object>(); ;
            gerenciamentoservico_parametroRepositorio gerenciamentoservico_parametroRepositorio = null;
            gerenciamentoservico_parametro_listaRepositorio gerenciamentoservico_parametro_listaRepositorio = null;

            try
            {
                // Both repositories use their default constructors, not ctxExterno, so these
                // lookups run on their own contexts even when an external context was supplied.
                gerenciamentoservico_parametroRepositorio = new gerenciamentoservico_parametroRepositorio();
                gerenciamentoservico_parametro_listaRepositorio = new gerenciamentoservico_parametro_listaRepositorio();

                gerenciamentoservico_parametro gerenciamentoservico = gerenciamentoservico_parametroRepositorio.Get(x => x.codigoservico == nCodigoServico
                                                                                                                            && x.nomeparametro == NomeParametro)
                                                                                                                .FirstOrDefault();

                // Verifica na base se o parametro nao esta cadastrado
                // Caso conste, ele pega o valor dele
                if (gerenciamentoservico == null)
                {
                    // The parent row gets no valorparametro, ordenacao or dtinc; its values go
                    // into the list table below.
                    gerenciamentoservico_parametroRepositorio.Adicionar(new gerenciamentoservico_parametro()
                    {
                        codigoservico = nCodigoServico,
                        nomeparametro = NomeParametro,
                        descricaoparametro = DescricaoParametro,
                        formatoparametro = (int)FormatoCampo,
                        lista = 1,
                        visivel = (Visivel) ? 1 : 2,
                        agrupador = Agrupador,
                    });
                    // The parent is saved before any value, so a failure while adding values
                    // leaves the parent with only the values saved so far.
                    gerenciamentoservico_parametroRepositorio.SaveAll();
                    if (ValorPadrao != null)
                    {
                        foreach (string valor in ValorPadrao)
                        {
                            gerenciamentoservico_parametro_listaRepositorio.Adicionar(new gerenciamentoservico_parametro_lista()
                            {
                                codigoservico = nCodigoServico,
                                nomeparametro = NomeParametro,
                                valorparametro = valor
                            });
                            // Each default value is saved individually, e.g. a list of three
                            // defaults performs three saves.
                            gerenciamentoservico_parametro_listaRepositorio.SaveAll();
                        }
                    }
                }
                else
                {
                    // Refreshes the same metadata as RetornaValor except ordenacao, which the list
                    // overloads do not take; list values are never changed here.
                    if (this.bAtualizarInformacoesServico)
                    {
                        gerenciamentoservico.descricaoparametro = DescricaoParametro;
                        gerenciamentoservico.formatoparametro = (int)FormatoCampo;
                        gerenciamentoservico.visivel = (Visivel) ? 1 : 2;
                        gerenciamentoservico.agrupador = Agrupador;
                        gerenciamentoservico_parametroRepositorio.Atualizar(gerenciamentoservico, new string[] { "descricaoparametro", "formatoparametro", "visivel", "agrupador" });
                        gerenciamentoservico_parametroRepositorio.SaveAll();
                    }
                }

                // Reads every value row for this service and name, including any just inserted. A
                // conversion failure on any row throws and discards the values collected so far.
                foreach (gerenciamentoservico_parametro_lista servico in gerenciamentoservico_parametro_listaRepositorio.Get(x => x.codigoservico == nCodigoServico && x.nomeparametro == NomeParametro))
                {
                    switch (FormatoCampo)
                    {
                        case enuFormatoCampo.Varchar:
                            returnValor.Add(Convert.ToString(servico.valorparametro));
                            break;

                        case enuFormatoCampo.Integer:
                            returnValor.Add(Convert.ToInt32(servico.valorparametro));
                            break;

                        case enuFormatoCampo.Boolean:
                            returnValor.Add(Convert.ToBoolean(servico.valorparametro));
                            break;

                        case enuFormatoCampo.Numeric:
                            returnValor.Add(Convert.ToDecimal(servico.valorparametro));
                            break;

                        case enuFormatoCampo.DateTime:
                            returnValor.Add(Convert.ToDateTime(servico.valorparametro));
                            break;

                        case enuFormatoCampo.BigInt:
                            returnValor.Add(Convert.ToInt64(servico.valorparametro));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                gerenciamentoservico_parametroRepositorio.Dispose();
                gerenciamentoservico_parametro_listaRepositorio.Dispose();
            }

            return returnValor;
        }

        #endregion Realiza a rotina de consultas de parametros

        /// <summary>
        /// Queries WMI for Win32_OperatingSystem and builds "Caption - OSArchitecture". If several
        /// objects are returned, the last one wins. Any failure, including an empty result that
        /// leaves the text null before Replace, is caught and yields null or whatever text was set
        /// before the failure.
        /// </summary>
        private string ObterSistemaOperacional()
        {
            string oSObj = null;

            try
            {
                using (var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                {
                    var information = searcher.Get();
                    if (information != null)
                    {
                        foreach (System.Management.ManagementObject obj in information)
                        {
                            oSObj = obj["Caption"].ToString() + " - " + obj["OSArchitecture"].ToString();
                        }
                    }
                    // Rewrites two literal version substrings in the caption into the short names
                    // given; captions without them are unchanged.
                    oSObj = oSObj.Replace("NT 5.1.2600", "XP");
                    oSObj = oSObj.Replace("NT 5.2.3790", "Server 2003");
                }
            }
            catch
            {
                // Se der erro ao consultar desta forma não faz nada...
            }

            return oSObj;
        }
    }
}
