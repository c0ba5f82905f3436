using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class XmlEnviarLoteEvento
    {
        public XmlEnviarLoteEvento()
        {
        }

        public XmlEnviarLoteEvento(object pUf)
        {
        }

        public string ContentType { get; set; }
        public string EnvelopeSoapWS { get; set; }

        public System.Xml.XmlDocument GerarEnviarLoteEvento(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pPlog, Repositorio.Entidades.Repositorios.conhecimento pConhecimento, Repositorio.Entidades.Funcoes.fnc_documentoeletronicoversaolayout_retornar pFnc_documentoeletronicoversaolayout_retornar, Repositorio.Entidades.Repositorios.documentoeletronicoeventoregistrado pDocEventoReg)
        {
            throw new NotImplementedException();
        }
    }
}
