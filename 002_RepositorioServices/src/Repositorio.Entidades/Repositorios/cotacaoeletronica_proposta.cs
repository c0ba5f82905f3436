/*
 * A quote proposal row holding only its id and a counter of automatic delivery attempts.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class cotacaoeletronica_proposta
    {
        [Key]
        public long id { get; set; }
        public int qtdtentativasentregaautomatico { get; set; }
    }
}
