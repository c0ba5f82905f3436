using System;

namespace Repositorio.Services.SolreZo.IntegracaoPneu.Aferineu
{
    public class Aferineu
    {
        public Aferineu()
        {
        }

        public Aferineu(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Services.Maintenance.LogIncluir pLog, string pEventoWindowsLog, string pEventoWindowsFonte, Repositorio.Entidades.Repositorios.integracaopneu_configuracao pContaintegracaopneu)
        {
        }

        public retEnviarVeiculo EnviarVeiculo(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Entidades.SolreZo.IntegracaoPneu.envEnviarVeiculo pEnviarVeiculo)
        {
            throw new NotImplementedException();
        }

        public Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarPneu EnviarPneu(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Entidades.SolreZo.IntegracaoPneu.envEnviarPneu pEnviarPneu)
        {
            throw new NotImplementedException();
        }

        public Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarMarcaPneu EnviarMarcaPneu(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Entidades.SolreZo.IntegracaoPneu.envEnviarMarcaPneu pEnviarMarcaPneu)
        {
            throw new NotImplementedException();
        }

        public Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarModeloPneu EnviarModeloPneu(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Entidades.SolreZo.IntegracaoPneu.envEnviarModeloPneu pEnviarModeloPneu)
        {
            throw new NotImplementedException();
        }

        public retEnviarVeiculo BuscarDadosAuxiliares(Repositorio.DAL.Contexto.Transacao pT)
        {
            throw new NotImplementedException();
        }

        public retEnviarVeiculo ImportarAfericoes(Repositorio.DAL.Contexto.Transacao pT, DateTime pDataInicial, DateTime pDataFinal)
        {
            throw new NotImplementedException();
        }

        public retEnviarVeiculo SincronizarPneu(Repositorio.DAL.Contexto.Transacao pT, string pPlaca)
        {
            throw new NotImplementedException();
        }
    }
}
