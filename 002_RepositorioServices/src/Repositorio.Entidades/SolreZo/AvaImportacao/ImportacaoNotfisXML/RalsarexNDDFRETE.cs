using System;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML
{
    public class RalsarexNDDFRETE
    {
        public RalsarexNDDFRETE()
        {
        }

        public RalsarexNDDFRETE(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
        }

        public object ImportarNotfisXMLRalsarexNDDFRETE(Repositorio.DAL.Contexto.Transacao pWTransacao, Repositorio.Entidades.Repositorios.cadastrointegracao pWCadastroIntegracao, Repositorio.Entidades.Repositorios.ediimportacao pWEdiImportacao)
        {
            throw new NotImplementedException();
        }
    }
}
