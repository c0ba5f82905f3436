/*
 * Handles temperature management. Each operation parses a single id with Int32.Parse, forwards it
 * to a new Repositorio.Services.SolreZo.GerenciamentoTemperatura and returns its RetornoWS.
 */
using Repositorio.Entidades.SolreZo.GerenciamentoTemperatura;
using System;

namespace SolreZo
{
    public class GerenciamentoTemperatura : Startup, IGerenciamentoTemperatura
    {

        public RetornoWS EnviarTemperatura(string pIdGerenciamentoTemperatura)
        {
            return new Repositorio.Services.SolreZo.GerenciamentoTemperatura(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).EnviarTemperatura(Int32.Parse(pIdGerenciamentoTemperatura));
        }
        /// <summary>
        /// This operation takes pIdGerenciadoraTemperatura rather than pIdGerenciamentoTemperatura
        /// and forwards it to ConsultarTemperatura, singular.
        /// </summary>
        public RetornoWS ConsultarTemperaturas(string pIdGerenciadoraTemperatura)
        {
            return new Repositorio.Services.SolreZo.GerenciamentoTemperatura(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ConsultarTemperatura(Int32.Parse(pIdGerenciadoraTemperatura));
        }
        public RetornoWS AtualizarTemperatura(string pIdGerenciamentoTemperatura)
        {
            return new Repositorio.Services.SolreZo.GerenciamentoTemperatura(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).AtualizarTemperatura(Int32.Parse(pIdGerenciamentoTemperatura));
        }
    }
}
