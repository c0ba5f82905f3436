/*
 * Checks integration credentials and access tokens against database records. login looks for an
 * aboutjetclass row matching both user and password. validaToken reads a CNPJ from the Base64
 * token, finds the active company by the CNPJ root, and then looks for a configuration row of that
 * company holding the token in the column chosen by tipoToken. Each call opens its own Transacao
 * and builds its repositories on that context. The log is used only when validaToken throws.
 */
namespace Repositorio.Services.SolreZo.Authenticator
{
    using System;
    using System.Linq;
    using Repositorio.DAL.Contexto;
    using Repositorio.DAL.Repositorios;
    using Repositorio.Entidades.SolreZo.Authenticator;
    using Repositorio.Entidades.Repositorios;
    using Repositorio.Services.Maintenance;
    using static Repositorio.Services.Maintenance.Enums;
    using Repositorio.Util;

    public class Authenticator
    {
        /// <summary>
        /// Strings usadas para o log do Windows.
        /// </summary>
        private static string EventoWindowsLog = "SolreZo";
        private static string EventoWindowsFonte = "SolreZo";

        /// <summary>
        /// Built once per instance in the constructor and written to only from the catch block of
        /// validaToken.
        /// </summary>
        private LogIncluir log;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="Authenticator"/>.
        /// </summary>
        public Authenticator()
        {
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, false, true, false, false);
        }


        /// <summary>
        /// Returns true when at least one aboutjetclass row has usuarioavawsintegracao and
        /// senhaavawsintegracao equal to the two arguments.
        /// </summary>
        public bool login(string usuario, string senha)
        {
            using (var BD = new Transacao())
            {
                using (aboutjetclassRepositorio aboutRepo = new aboutjetclassRepositorio(BD.getContext()))
                {
                    var about = aboutRepo.Get(x => x.usuarioavawsintegracao == usuario && x.senhaavawsintegracao == senha).FirstOrDefault();
                    return about != null;
                }
            }
        }

        public retValidaToken validaToken(string token, int tipoToken)
        {
            retValidaToken retorno = new retValidaToken();

            try
            {
                using (var BD = new Transacao())
                {
                    // The token is decoded from Base64 as UTF-8, and the text before the first
                    // hyphen is taken as the CNPJ. For example, "12345678000190-x" gives cnpj
                    // "12345678000190" and cnpjRaiz "12345678". Bad Base64 or a CNPJ shorter than
                    // 8 characters throws, which ends in the catch and a result with valido false.
                    var cnpj = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(token)).Split('-')[0];
                    var cnpjRaiz = cnpj.Substring(0, 8);

                    using (empresaRepositorio empresaRepo = new empresaRepositorio(BD.getContext()))
                    {
                        // The company table is matched on the 8-character root and must have
                        // ativoinativo equal to 1. When no company matches, the result returns
                        // invalid with grupo and empresa left unset.
                        var empresa = empresaRepo.Get(x => x.cnpj == cnpjRaiz && x.ativoinativo == 1).FirstOrDefault();
                        if (empresa == null)
                        {
                            retorno.valido = false;
                            return retorno;
                        }

                        retorno.grupo = empresa.grupo;
                        retorno.empresa = empresa.codigo;
                    }

                    dratevioi_empresa_configuracao entity = null;

                    using (dratevioi_empresa_configuracaoRepositorio dratevioiempresaconfiguracaoRepo = new dratevioi_empresa_configuracaoRepositorio(BD.getContext()))
                    {

                        // Type 1 checks tokenacessoservico and type 2 checks tokenacessoupdocs,
                        // both limited to the company found above. Any other value leaves entity
                        // null, so the token is reported invalid.
                        switch (tipoToken)
                        {
                            case 1:
                                entity = dratevioiempresaconfiguracaoRepo.Get(x => x.tokenacessoservico == token && x.grupo == retorno.grupo && x.empresa == retorno.empresa).FirstOrDefault();
                                break;
                            case 2:
                                entity = dratevioiempresaconfiguracaoRepo.Get(x => x.tokenacessoupdocs == token && x.grupo == retorno.grupo && x.empresa == retorno.empresa).FirstOrDefault();

                                // The branch is looked up by the full CNPJ, not the root. It only
                                // fills retorno.filial and does not affect valido.
                                using (filialRepositorio filialRepo = new filialRepositorio(BD.getContext()))
                                {
                                    var filial = filialRepo.Get(x => x.cnpj == cnpj).FirstOrDefault();
                                    if (filial != null)
                                    {
                                        retorno.filial = filial.codigo;
                                    }
                                }

                                break;
                        }

                        retorno.valido = entity != null;

                        return retorno;
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, control falls through to return valido false. grupo and empresa
                // may already hold the values found before the failure.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarVerificarLicenca", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }

            retorno.valido = false;
            return retorno;
        }
    }
}
