/*
 * Single member with explicit code 5; no other codes are declared.
 */
namespace Repositorio.Util
{
    public enum enuAplicacaoManutencao
    {
        ServicoIDEEService = 5
    }
}
