/*
 * Four string fields that hold one account entry of the tracker account lookup: Code, Name,
 * FamilyDescription and Number.
 */
namespace Repositorio.Entidades.SolreZo.Rastreadora.Autotrac
{
    public class retBuscarContasRastreadora
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string FamilyDescription { get; set; }
        public string Number { get; set; }
    }
}
