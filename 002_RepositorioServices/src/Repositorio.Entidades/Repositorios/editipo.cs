/*
 * Defines an EDI layout type per grupo, empresa and codigo, with a value delimiter and flags for
 * data structure, header removal and record-identifier inclusion. editipo_registro and
 * editipo_registro_campo begin their keys with the same three fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class editipo
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int codigo { get; set; }
        public string delimitadorvalores { get; set; }
        public int? estruturadados { get; set; }
        public int? removercabecalho { get; set; }
        public int incluiridentificadorregistro { get; set; }
        public string tipo { get; set; }
    }
}
