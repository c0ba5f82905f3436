/*
 * Report parameter types: the vector kinds use 0 to 4, the scalar kinds use 5 to 7 and 9, and the
 * keyword variable uses 8.
 */
namespace Repositorio.Entidades
{
    public enum enuTipoParametroRelatorio
    {
        Vetor_de_Inteiros = 0,
        Vetor_de_decimais = 1,
        Vetor_de_booleano = 2,
        Vetor_de_data = 3,
        Vetor_de_texto = 4,
        Booleano = 5,
        Date = 6,
        String = 7,
        Variavel_PalavraChave = 8,
        DateTime = 9
    }
}
