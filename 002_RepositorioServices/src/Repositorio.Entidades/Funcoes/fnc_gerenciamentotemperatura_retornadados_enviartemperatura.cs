/*
 * Carries temperature data to send: a date range, plate, load number, temperature limits, an
 * observation and origin and destination text, with an error flag and a message.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_gerenciamentotemperatura_retornadados_enviartemperatura
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset value reads DateTime.MinValue.
        /// </summary>
        public DateTime datafinal { get; set; }
        public DateTime datainicial { get; set; }
        public string placa { get; set; }
        public string numcarga { get; set; }
        public string tempminima { get; set; }
        public string tempmaxima { get; set; }
        public string temperaturacet { get; set; }
        public string seca { get; set; }
        public string observacao { get; set; }
        public string origens { get; set; }
        public string destinos { get; set; }
    }
}
