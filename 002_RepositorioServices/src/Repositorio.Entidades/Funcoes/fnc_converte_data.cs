namespace Repositorio.Entidades.Funcoes
{
    public class fnc_converte_data
    {
    }
}
