using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class documentoeletronicoeventoregistrado
    {
        [Key]
        public int sequencia { get; set; }
        public int tipodocumento { get; set; }
        public int numerosequenciadocumento { get; set; }
        public string documentoeletronicoevento { get; set; }
        public int grupodocumento { get; set; }
        public int empresadocumento { get; set; }
        public int filialdocumento { get; set; }
        public int unidadedocumento { get; set; }
        public int diferenciadornumerodocumento { get; set; }
        public int seriedocumento { get; set; }
        public string hash { get; set; }
        public DateTime datahash { get; set; }
        public long? numerolote { get; set; }
        public int sequenciaevento { get; set; }
    }
}
