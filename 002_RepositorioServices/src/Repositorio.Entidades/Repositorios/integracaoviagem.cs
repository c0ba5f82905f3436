/*
 * Under an idcadastrointegracao, links a document (grupo, empresa, diferenciadornumero, numero and
 * a string tipodocumento) to idviagemexterno, with one link per long id.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaoviagem
    {
        [Key]
        public long id { get; set; }
        public long idcadastrointegracao { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int diferenciadornumero { get; set; }
        public long numero { get; set; }
        public string tipodocumento { get; set; }
        public string idviagemexterno { get; set; }
    }
}
