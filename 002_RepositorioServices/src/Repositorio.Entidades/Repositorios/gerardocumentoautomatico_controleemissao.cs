using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico_controleemissao
    {
    }
}
