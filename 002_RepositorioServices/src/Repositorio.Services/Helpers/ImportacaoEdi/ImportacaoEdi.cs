/*
 * Loads a parsed EDI file into the database by turning each record into a literal SQL INSERT. It
 * also starts a database processing function chosen by the EDI type. importa opens the
 * transaction, gets the statements from geraInsertArquivoEdi, runs each one through a new
 * editipoRepositorio on the transaction's context, and then commits or rolls back.
 * geraInsertArquivoEdi reads the importacaoedi row to decide whether an arquivoedi_importado
 * header row is generated, draws ids from database sequences, and passes the right parent id to
 * geraInsertRegistroEdi. geraInsertRegistroEdi builds the column and value lists with
 * type-specific literals. chamaFuncaoImportacao uses the caller's transaction context but does not
 * begin or commit it.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo;
using Repositorio.Entidades.SolreZo.AvaImportacao;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Helpers.Enums;
using Repositorio.Entidades.Helpers.Enums.EdiImportacao;
using Repositorio.Entidades.Helpers.ImportacaoEDI;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Repositorio.Services.Helpers.ImportacaoEdi
{
    public class ImportacaoEdi
    {
        /// <summary>
        /// Passed to GravarLog in the exception handlers so errors are also written to the named
        /// Windows event log and source.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private LogIncluir log;

        public ImportacaoEdi(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.log = plog;
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
        }

        public RetornoProcessamentoArquivo importa(Transacao pTransacao, int grupo, int empresa, int? filial, int? unidade, string cnpjCpfCodigo, long idImportacaoEdi, int usuario, TipoImportacao? tipoimportacao, FileInfo file, ArquivoEdi pArquivoEdi)
        {
            RetornoProcessamentoArquivo retorno = new RetornoProcessamentoArquivo();

            log.GravarLog(enuTipoLog.Debug, this.ToString() + ".importa", "Início da gravação dos registros pela Importação Generica.");

            // Begin is called before the try block so the Rollback in the catch always has an open
            // transaction; a failure in any statement undoes every insert run before it.
            pTransacao.Begin();

            try
            {
                List<string> listSQLImp = geraInsertArquivoEdi(pTransacao, pArquivoEdi, cnpjCpfCodigo, idImportacaoEdi);

                foreach (string queryRun in listSQLImp)
                {
                    // A new repository is created for each statement and disposed after SaveAll,
                    // and all of them share the transaction's context.
                    using (editipoRepositorio _repositoriorun = new editipoRepositorio(pTransacao.getContext()))
                    {
                        _repositoriorun.ExecutaSemRetornoSQL(queryRun);
                        _repositoriorun.SaveAll();
                    }
                }

                // The status is changed to Importado only if it still holds Processando after all
                // statements ran.
                if (retorno.situacaoArquivo == SituacaoArquivo.Processando)
                {
                    retorno.situacaoArquivo = SituacaoArquivo.Importado;
                }

                pTransacao.Commit();
            }
            catch (Exception e)
            {
                // The error is not rethrown; it is logged and returned as ComErros with the
                // exception message.
                pTransacao.Rollback();

                log.GravarLog(enuTipoLog.Error, this.ToString() + ".importa", e, true, EventoWindowsLog, EventoWindowsFonte);

                retorno.situacaoArquivo = SituacaoArquivo.ComErros;
                retorno.erroImportacao = e.Message.ToString();
            }

            return retorno;
        }

        /// <summary>
        /// Returns statements in execution order: first the header insert synthesized here, when
        /// there is one, and then one insert for each record in pArquivoEDI.registros, in list
        /// order.
        /// </summary>
        public List<string> geraInsertArquivoEdi(Transacao pTransacao, ArquivoEdi pArquivoEDI, string cnpjCpfCodigo, long idImportacaoEdi)
        {
            List<string> listaSQL = new List<string>();

            long? idArquivoEdiImportado = null;
            // The default of 1 means a missing importacaoedi row still gets a header row
            // generated.
            int gerartabelaarquivoediimportado = 1;
            importacaoedi importacaoOK = null;

            using (importacaoediRepositorio _repositorioai = new importacaoediRepositorio(pTransacao.getContext()))
            {
                importacaoOK = _repositorioai.Get(x => x.id == idImportacaoEdi).FirstOrDefault();
            }

            if (importacaoOK != null)
            {
                gerartabelaarquivoediimportado = importacaoOK.gerartabelaarquivoediimportado;
            }

            // Only in header mode is a sequence value drawn; it is also stored on
            // pArquivoEDI.idArquivoEdiImportado, so it can be read from the passed object after
            // return.
            if (gerartabelaarquivoediimportado == 1)
            {
                using (editipoRepositorio _repositoriotp = new editipoRepositorio(pTransacao.getContext()))
                {
                    idArquivoEdiImportado = _repositoriotp.Sequence("arquivoedi_importado");
                }

                pArquivoEDI.idArquivoEdiImportado = idArquivoEdiImportado;

                // If the file has no arquivoedi_importado record, one is built here and its insert
                // goes first; both identificadorarquivo and nomearquivo hold the file name without
                // its path, so a nomeArquivo of "C:\in\x.txt" is stored as 'x.txt'.
                if (pArquivoEDI.registros.Where(x => x.nomeTabela.ToLower() == "arquivoedi_importado").Count() <= 0)
                {
                    RegistroEDI registroAEI = new RegistroEDI("", "", "arquivoedi_importado", 0, true);

                    registroAEI.campos.Add(new CampoEDI { campo = "id", ordem = 0, tipo = TipoCampo.Numero, valor = idArquivoEdiImportado });
                    registroAEI.campos.Add(new CampoEDI { campo = "identificadorarquivo", ordem = 1, tipo = TipoCampo.Texto, valor = Path.GetFileName(pArquivoEDI.nomeArquivo) });
                    registroAEI.campos.Add(new CampoEDI { campo = "cnpjcpfcodigofornecedor", ordem = 2, tipo = TipoCampo.Texto, valor = cnpjCpfCodigo });
                    registroAEI.campos.Add(new CampoEDI { campo = "idimportacaoedi", ordem = 3, tipo = TipoCampo.Numero, valor = idImportacaoEdi });
                    registroAEI.campos.Add(new CampoEDI { campo = "nomearquivo", ordem = 4, tipo = TipoCampo.Texto, valor = Path.GetFileName(pArquivoEDI.nomeArquivo) });

                    listaSQL.Add(geraInsertRegistroEdi(pTransacao, registroAEI, idArquivoEdiImportado, gerartabelaarquivoediimportado));
                }
                else
                {
                    // Otherwise the parsed header record gets only the columns it lacks, appended
                    // at the end of its list. It is then inserted in the loop below together with
                    // the other records, not here.
                    RegistroEDI registroAEI = pArquivoEDI.registros.Where(x => x.nomeTabela.ToLower() == "arquivoedi_importado").FirstOrDefault();

                    if (registroAEI.campos.Where(x => x.campo == "identificadorarquivo").Count() <= 0)
                    {
                        registroAEI.campos.Add(new CampoEDI { campo = "identificadorarquivo", ordem = 1000, tipo = TipoCampo.Texto, valor = Path.GetFileName(pArquivoEDI.nomeArquivo) });
                    }

                    if (registroAEI.campos.Where(x => x.campo == "nomearquivo").Count() <= 0)
                    {
                        registroAEI.campos.Add(new CampoEDI { campo = "nomearquivo", ordem = 1000, tipo = TipoCampo.Texto, valor = Path.GetFileName(pArquivoEDI.nomeArquivo) });
                    }

                    if (registroAEI.campos.Where(x => x.campo == "cnpjcpfcodigofornecedor").Count() <= 0)
                    {
                        registroAEI.campos.Add(new CampoEDI { campo = "cnpjcpfcodigofornecedor", ordem = 1001, tipo = TipoCampo.Texto, valor = cnpjCpfCodigo });
                    }

                    if (registroAEI.campos.Where(x => x.campo == "idimportacaoedi").Count() <= 0)
                    {
                        registroAEI.campos.Add(new CampoEDI { campo = "idimportacaoedi", ordem = 1002, tipo = TipoCampo.Numero, valor = idImportacaoEdi });
                    }
                }
            }

            // Starts as the header id, which is null when no header is generated, and is replaced
            // each time a notafiscalsimples_temporaria record appears. For records [note A, item,
            // item, note B, item], the first two items link to A's id and the last one to B's;
            // items placed before any note get the header id.
            long? idNotaFiscalTemporaria = idArquivoEdiImportado;

            foreach (RegistroEDI registroAEIOK in pArquivoEDI.registros)
            {
                if (registroAEIOK.nomeTabela.Equals("notafiscalsimples_temporaria", StringComparison.CurrentCultureIgnoreCase))
                {
                    using (editipoRepositorio _repositorii = new editipoRepositorio(pTransacao.getContext()))
                    {
                        idNotaFiscalTemporaria = _repositorii.Sequence("notafiscalsimples_temporaria");
                    }
                }

                // Tables starting with notafiscalsimples_ receive the current note id, and all
                // other tables receive the file header id.
                listaSQL.Add(geraInsertRegistroEdi(pTransacao, registroAEIOK, registroAEIOK.nomeTabela.StartsWith("notafiscalsimples_", StringComparison.CurrentCultureIgnoreCase) ? idNotaFiscalTemporaria : idArquivoEdiImportado, gerartabelaarquivoediimportado));
            }

            return listaSQL;
        }

        /// <summary>
        /// Builds one INSERT statement: first any key or link columns the table name calls for,
        /// then every campo in list order. The ordem values are not used to sort columns.
        /// </summary>
        public string geraInsertRegistroEdi(Transacao pTransacao, RegistroEDI pRegistroEDI, long? id, int gerartabelaarquivoediimportado)
        {
            StringBuilder sqlQueryInsert = new StringBuilder();
            StringBuilder sqlQueryValue = new StringBuilder();

            string sqlCampos = "";
            string sqlValues = "";

            // Note tables get their keys whatever the header flag: notafiscalsimples_temporaria
            // uses the passed id as its own id, while notafiscalsimples_item_temporaria draws its
            // own sequence value and links to the passed id. Any other notafiscalsimples_ table
            // gets no prefix.
            if (pRegistroEDI.nomeTabela.StartsWith("notafiscalsimples_", StringComparison.CurrentCultureIgnoreCase))
            {
                if (pRegistroEDI.nomeTabela.Equals("notafiscalsimples_temporaria", StringComparison.CurrentCultureIgnoreCase))
                {
                    sqlCampos += "id";
                    sqlValues += id.ToString();
                }
                else if (pRegistroEDI.nomeTabela.Equals("notafiscalsimples_item_temporaria", StringComparison.CurrentCultureIgnoreCase))
                {
                    using (editipoRepositorio _repositorii = new editipoRepositorio(pTransacao.getContext()))
                    {
                        Int64 nseq = _repositorii.Sequence("notafiscalsimples_item_temporaria");

                        sqlCampos += "id, id_notafiscalsimples_temporaria";
                        sqlValues += nseq.ToString() + "," + id.ToString();
                    }
                }
            }
            else if (gerartabelaarquivoediimportado == 1)
            {
                if (pRegistroEDI.nomeTabela.Equals("arquivoedi_importado", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (pRegistroEDI.campos.Where(x => x.campo == "id").Count() <= 0)
                    {
                        sqlCampos += "id";
                        sqlValues += id.ToString();
                    }
                }
                else if (pRegistroEDI.nomeTabela.StartsWith("arquivoedi_", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (pRegistroEDI.campos.Where(x => x.campo == "idarquivoedi_importado").Count() <= 0)
                    {
                        sqlCampos += "idarquivoedi_importado";
                        sqlValues += id.ToString();
                    }
                }
                else if (pRegistroEDI.nomeTabela.Equals("cita.conferenciatransporte", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (pRegistroEDI.campos.Where(x => x.campo == "idarquivoedi_importado").Count() <= 0)
                    {
                        sqlCampos += "idarquivoedi_importado";
                        sqlValues += id.ToString();
                    }
                }
            }

            foreach (CampoEDI campo in pRegistroEDI.campos)
            {
                // A comma is added only once something is already in the lists, so the first
                // column never has a leading comma whether or not a prefix was written.
                if (!string.IsNullOrEmpty(sqlCampos))
                {
                    sqlCampos += ",";
                    sqlValues += ",";
                }

                // Column names are lowercased; the table name is used exactly as given.
                sqlCampos += campo.campo.ToLower();

                // A null value, or one that converts to an empty string, becomes SQL NULL whatever
                // its declared type.
                if (string.IsNullOrEmpty(Convert.ToString(campo.valor)))
                {
                    sqlValues += "NULL";
                    continue;
                }

                CultureInfo cultureIPT = new CultureInfo("pt-BR");

                switch (campo.tipo)
                {
                    // Single quotes are doubled, so O'Brien is written as 'O''Brien'.
                    case TipoCampo.Texto:
                        sqlValues += ("'" + Convert.ToString(campo.valor).Replace("'", "''") + "'");
                        continue;

                    case TipoCampo.Data:
                        // The value must be a boxed DateTime for this cast to succeed; the fixed
                        // numeric pattern yields, for example, '2000-01-31'.
                        sqlValues += ("'" + ((DateTime)campo.valor).ToString("yyyy-MM-dd", cultureIPT) + "'");
                        continue;

                    case TipoCampo.DataHora:
                        sqlValues += ("'" + ((DateTime)campo.valor).ToString("yyyy-MM-dd HH:mm:ss", cultureIPT) + "'");
                        continue;

                    case TipoCampo.Decimal:
                        // Formatting with the en-US culture gives a dot as the decimal separator,
                        // so 1234.5m becomes '1234.5'::NUMERIC, a PostgreSQL cast.
                        sqlValues += ("'" + ((decimal)campo.valor).ToString(new CultureInfo("en-US")) + "'::NUMERIC");
                        continue;

                    case TipoCampo.NumeroNegativo:
                        // Negative numbers are quoted and escaped the same way as text.
                        sqlValues += ("'" + Convert.ToString(campo.valor).Replace("'", "''") + "'");
                        continue;

                    case TipoCampo.Numero:
                        // Plain numbers are written unquoted, using the value's own ToString.
                        sqlValues += campo.valor.ToString();
                        continue;

                }
            }

            // The result has the form INSERT INTO tabela(id,nome) VALUES (7,'x').
            sqlQueryInsert.AppendFormat("INSERT INTO " + pRegistroEDI.nomeTabela + "({0}) ", sqlCampos);
            sqlQueryValue.AppendFormat(" VALUES ({0})", sqlValues);

            return sqlQueryInsert.ToString() + sqlQueryValue.ToString();
        }

        /// <summary>
        /// Finds the editipo row matching the import's grupo, empresa and codigoeditipo, then
        /// dispatches on its tipo to a database function.
        /// </summary>
        public RetornoProcessamentoArquivo chamaFuncaoImportacao(Transacao pTransacao, importacaoedi pImportacaoEdi, int pCodigoUsuario, long? pIdArquivoEdiImportado, string pParametrosAdicionais)
        {

            RetornoProcessamentoArquivo retorno = new RetornoProcessamentoArquivo();
            editipo editipoOK = null;

            using (editipoRepositorio _repositorio = new editipoRepositorio(pTransacao.getContext()))
            {
                editipoOK = _repositorio.Get(x => x.grupo == pImportacaoEdi.grupo && x.empresa == pImportacaoEdi.empresa && x.codigo == pImportacaoEdi.codigoeditipo).FirstOrDefault();
            }

            try
            {

                // IIBE, CNAB and VINNF call their own functions with only the user code. Any other
                // type calls the generic function with the import id, the header id and the extra
                // parameters. Each branch maps resultado.erro to ComErros or Importado and copies
                // the function's message.
                switch (editipoOK.tipo)
                {
                    case "IIBE":
                        using (fnc_extratobancario_processar_importacao_arquivoediFuncao funcao = new fnc_extratobancario_processar_importacao_arquivoediFuncao(pTransacao.getContext()))
                        {
                            fnc_extratobancario_processar_importacao_arquivoedi resultado = funcao.Executar(pCodigoUsuario, null, null, null);
                            retorno.situacaoArquivo = resultado.erro ? SituacaoArquivo.ComErros : SituacaoArquivo.Importado;
                            retorno.erroImportacao = resultado.mensagem;
                        }
                        break;

                    case "CNAB":

                        using (fnc_debitodiretoautorizado_processar_importacao_arquivoediFuncao funcao = new fnc_debitodiretoautorizado_processar_importacao_arquivoediFuncao(pTransacao.getContext()))
                        {
                            fnc_debitodiretoautorizado_processar_importacao_arquivoedi resultado = funcao.Executar(pCodigoUsuario, null, null, null);
                            retorno.situacaoArquivo = resultado.erro ? SituacaoArquivo.ComErros : SituacaoArquivo.Importado;
                            retorno.erroImportacao = resultado.mensagem;
                        }
                        break;

                    case "VINNF":

                        using (fnc_xmlemissaonotafiscalentrada_processar_vinculoediFuncao funcao = new fnc_xmlemissaonotafiscalentrada_processar_vinculoediFuncao(pTransacao.getContext()))
                        {
                            fnc_xmlemissaonotafiscalentrada_processar_vinculoedi resultado = funcao.Executar(pCodigoUsuario, null, null, null);
                            retorno.situacaoArquivo = resultado.erro ? SituacaoArquivo.ComErros : SituacaoArquivo.Importado;
                            retorno.erroImportacao = resultado.mensagem;
                        }
                        break;

                    default:

                        using (fnc_arquivoedi_processar_importacaoFuncao funcao = new fnc_arquivoedi_processar_importacaoFuncao(pTransacao.getContext()))
                        {
                            fnc_arquivoedi_processar_importacao resultado = funcao.Executar(pCodigoUsuario, pImportacaoEdi.id, pIdArquivoEdiImportado, null, pParametrosAdicionais);
                            retorno.situacaoArquivo = resultado.erro ? SituacaoArquivo.ComErros : SituacaoArquivo.Importado;
                            retorno.erroImportacao = resultado.mensagem;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and returned as ComErros with a prefixed message instead
                // of being rethrown.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".chamaFuncaoImportacao", e, true, EventoWindowsLog, EventoWindowsFonte);

                retorno.situacaoArquivo = SituacaoArquivo.ComErros;
                retorno.erroImportacao = "Erro ao chamar função de processamento: " + e.Message.ToString();
            }

            return retorno;
        }

    }
}
