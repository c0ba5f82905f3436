using System;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public class Transmitir
    {
        public Transmitir()
        {
        }

        public Transmitir(Repositorio.Services.Maintenance.ZaldeTor pParametroSistema, string pCUrlWebService, string pCUrlWebServiceSolreZo)
        {
        }

        public void processarLote(Repositorio.Entidades.Repositorios.documentoeletronicolote pDocumentoeletronicolote, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pPlog)
        {
            throw new NotImplementedException();
        }

        public void processarRetornoEnvioLote(Repositorio.Entidades.Repositorios.documentoeletronicolote pDocumentoeletronicolote, object p2, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pPlog, bool p5)
        {
            throw new NotImplementedException();
        }

        public void RegistraQtdDeTentativas(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pPlog, Repositorio.Entidades.Repositorios.documentoeletronicolote pDocele, object p4)
        {
            throw new NotImplementedException();
        }

        public void SincronizarLoteDocumento(Repositorio.Entidades.Repositorios.documentoeletronicolote_documento pDoc, Repositorio.Entidades.Repositorios.empresa_configuracao pEmpresaConfiguracaoParamEnvio, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pPlog)
        {
            throw new NotImplementedException();
        }

        public bool EncerrarMDFeAnteriorEmAberto(Repositorio.Entidades.Repositorios.documentoeletronicolote pRow, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pPlog)
        {
            throw new NotImplementedException();
        }

        public void processarRetornoEnvioLote(Repositorio.Entidades.Repositorios.documentoeletronicolote pRow, Repositorio.Entidades.Repositorios.empresa_configuracao pConf, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pPlog)
        {
            throw new NotImplementedException();
        }

        public void processarEventoRegistrado(Repositorio.Entidades.Repositorios.documentoeletronicoeventoregistrado pItem, Repositorio.Entidades.Repositorios.empresa_configuracao pEmpresaCfg, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pPlog)
        {
            throw new NotImplementedException();
        }
    }
}
