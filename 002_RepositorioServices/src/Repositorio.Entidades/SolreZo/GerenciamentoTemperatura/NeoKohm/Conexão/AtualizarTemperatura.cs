/*
 * Load data sent to update temperature tracking: plate, load number, temperature limits, start and
 * end data, and lists of origin and destination cities.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class AtualizarTemperatura
    {
        /// <summary>
        /// fim_carga is the only boolean. Every other scalar, temperatures included, is sent as a
        /// string.
        /// </summary>
        public bool fim_carga { get; set; }
        public string data_final { get; set; }
        public string data_inicial { get; set; }
        public string inicio_carga { get; set; }
        public string placa { get; set; }
        public string numcarga { get; set; }
        public string tempminima { get; set; }
        public string tempmaxima { get; set; }
        public string temperatura_cet { get; set; }
        public string seca { get; set; }
        public List<Origem> origens { get; set; }
        public List<Destino> destinos { get; set; }
    }
}
