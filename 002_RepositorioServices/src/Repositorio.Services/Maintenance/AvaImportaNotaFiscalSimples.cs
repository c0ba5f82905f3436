/*
 * Sets up a service registered under the AvaImportaNotaFiscalSimples code: on construction it
 * ensures a gerenciamentoservico row exists for that code and reads its logging flags, first-run
 * flag and processing interval from the parameter store. The steps run in a fixed order: code,
 * maintenance schema check, registration, CarregarParametros, then AcaoPrimeiraExecucao with the
 * freshly loaded first-run flag. Any exception is written with its inner exception, stack trace
 * and a connection string without password entries to the Windows event log, and then rethrown.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;

namespace Repositorio.Services.Maintenance
{
    public class AvaImportaNotaFiscalSimples : Enums
    {
        public int CodigoServico;

        public AvaImportaNotaFiscalSimples(string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            try
            {
                // Must be assigned first: the registration lookup and every parameter read use
                // this code.
                CodigoServico = (int)(Enums.enuCodigoServico.AvaImportaNotaFiscalSimples);

                var cParam = new ConsultaParametro();
                cParam.VerificarSchemaManutencao();

                #region Verificar se o serviço está registrado

                using (var gerenciamentoservicoRep = new gerenciamentoservicoRepositorio())
                {
                    // Looks up by service code only; if a row already exists, its name and
                    // description are not updated.
                    var gerenciamentoservico = gerenciamentoservicoRep.Get(x => x.codigoservico == CodigoServico).FirstOrDefault();
                    if (gerenciamentoservico == null)
                    {
                        gerenciamentoservicoRep.Adicionar(new gerenciamentoservico()
                        {
                            codigoservico = CodigoServico,
                            descricao = "Serviço para importar arquivos de nota fiscal simples.",
                            nome = "AvaImportaNotaFiscalSimples"
                        });
                        gerenciamentoservicoRep.SaveAll();
                    }

                    CarregarParametros();
                }
                #endregion

                // Depends on CarregarParametros having run; otherwise primeiraExecucao would still
                // be the bool default false.
                cParam.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (Exception ex)
            {
                string erro = ex.Message == null ? "" : ex.Message.ToString();
                // InnerException.ToString includes the inner exception's own type, message and
                // stack trace, not just its message.
                string erroInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string erroStack = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                var connBuilder = new System.Data.Common.DbConnectionStringBuilder();
                connBuilder.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;
                // Strips password and pwd so the logged connection string carries no password
                // entry; key matching in DbConnectionStringBuilder ignores case, and a missing key
                // is skipped.
                connBuilder.Remove("password");
                connBuilder.Remove("pwd");
                string conn = connBuilder.ConnectionString;

                // Logged with entry type Error; the rethrow means a failed constructor never
                // yields an instance.
                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", erro, erroInner, erroStack, conn), EventLogEntryType.Error);
                throw ex;
            }
        }

        public void CarregarParametros()
        {
            // A fresh ConsultaParametro is used here, separate from the constructor's instance;
            // each value comes back as object and is cast, so a stored value of the wrong type
            // makes the cast throw.
            ConsultaParametro cParam = new ConsultaParametro();

            this.logDebug = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false");
            this.logError = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true");
            this.logWarning = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true");
            this.logSQL = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false");
            this.primeiraExecucao = (bool)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);

            // Default 10, read as minutes between processing rounds per its description.
            this.TempoPadraoProcessamento = (int)cParam.RetornaValor(this.CodigoServico, Enums.enuFormatoCampo.Integer, "TempoPadraoProcessamento",
                "Intervalo (em minutos) entre cada turno de processamento do serviço.", "10");
        }

        #region Atributos

        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        public int TempoPadraoProcessamento { get; set; }

        #endregion Atributos
    }
}
