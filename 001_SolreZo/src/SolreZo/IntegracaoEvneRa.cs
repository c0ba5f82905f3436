/*
 * Forwards four EvneRa sends to a new Repositorio IntegracaoEvneRa service per call, passing the
 * integration id parsed from the route. Collection data goes through EnviarDadosColeta.
 */
using Repositorio.Entidades.SolreZo.IntegracaoEvneRa;

namespace SolreZo
{
    public class IntegracaoEvneRa : Startup, IIntegracaoEvneRa
    {
        public retornoWS EnviarColeta(string idIntegracao)
        {
            return new Repositorio.Services.SolreZo.IntegracaoEvneRa(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).EnviarDadosColeta(long.Parse(idIntegracao));
        }

        public retornoWS EnviarProgramacaoEmbarque(string idIntegracao)
        {
            // Unlike the other three, this id goes through int.Parse. A value above 2147483647
            // therefore throws OverflowException here, while the others accept Int64 ids.
            return new Repositorio.Services.SolreZo.IntegracaoEvneRa(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ProcessarEnvio(int.Parse(idIntegracao));
        }

        public retornoWS EnviarCadastro(string idIntegracao)
        {
            return new Repositorio.Services.SolreZo.IntegracaoEvneRa(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ProcessarDadosEnvioCadastro(long.Parse(idIntegracao));
        }

        public retornoWS EnviarVeiculo(string idIntegracao)
        {
            return new Repositorio.Services.SolreZo.IntegracaoEvneRa(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ProcessarDadosEnvioVeiculo(long.Parse(idIntegracao));
        }
    }
}
