using System;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML
{
    public class NeoGrid
    {
        public NeoGrid()
        {
        }

        public NeoGrid(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
        }

        public object ImportarNotfisXMLNeoGrid(Repositorio.DAL.Contexto.Transacao pWTransacao, Repositorio.Entidades.Repositorios.cadastrointegracao pWCadastroIntegracao, Repositorio.Entidades.Repositorios.ediimportacao pWEdiImportacao)
        {
            throw new NotImplementedException();
        }
    }
}
