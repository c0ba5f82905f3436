/*
 * Event parameters: grouping, company, vehicle, event code and time, latitude, longitude, value
 * and a temperature-management id.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_rastreadora_processareventoParametros
    {
        public int pnGrupo { get; set; }
        public int pnEmpresa { get; set; }
        public string pcVeiculo { get; set; }
        public string pcCodigoEvento { get; set; }
        /// <summary>
        /// The event date-time is a string, not a DateTime, so parsing is left to the code that
        /// reads it.
        /// </summary>
        public string pdDataHoraEvento { get; set; }
        public decimal pnLatitudeRastreadora { get; set; }
        public decimal pnLongitudeRastreadora { get; set; }
        public decimal pnValorEvento { get; set; }
        public long pnIdGerenciamentoTemperatura { get; set; }
    }
}
