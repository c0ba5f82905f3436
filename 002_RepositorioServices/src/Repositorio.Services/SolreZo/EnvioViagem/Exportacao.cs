using System;

namespace Repositorio.Services.SolreZo.EnvioViagem
{
    public class Exportacao
    {
        public Exportacao()
        {
        }

        public Exportacao(object p1, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
        }

        public void ValidarToken(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.Repositorios.cadastrointegracao pCadastroIntegracao, string p3, string pSMetodoAutenticao)
        {
            throw new NotImplementedException();
        }

        public Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma.RetConsumoWS ConsumirWebService(object pLEnvio, string p2, string pSMetodoInclusaoCarga, Repositorio.Entidades.Repositorios.cadastrointegracao pCadastroIntegracao)
        {
            throw new NotImplementedException();
        }
    }
}
