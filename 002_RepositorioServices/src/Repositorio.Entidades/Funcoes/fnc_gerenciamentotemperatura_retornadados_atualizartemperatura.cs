/*
 * Carries load temperature data: a date range, load start and end markers, plate, load number,
 * temperature limits, text fields and origin and destination text, with an error flag and a
 * message.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_gerenciamentotemperatura_retornadados_atualizartemperatura
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        /// <summary>
        /// Both dates are non-nullable DateTime, so an unset value reads DateTime.MinValue.
        /// </summary>
        public DateTime datafinal { get; set; }
        public DateTime datainicial { get; set; }
        /// <summary>
        /// iniciocarga is a string, while fimcarga is a bool.
        /// </summary>
        public string iniciocarga { get; set; }
        public bool fimcarga { get; set; }
        public string placa { get; set; }
        public string numcarga { get; set; }
        public string tempminima { get; set; }
        public string tempmaxima { get; set; }
        public string temperaturacet { get; set; }
        public string seca { get; set; }
        public string origens { get; set; }
        public string destinos { get; set; }
    }
}
