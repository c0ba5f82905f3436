/*
 * File processing states from Processando (0) to NAO_PROCESSADO (6), each with an explicitly fixed
 * integer value.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao
{
    public enum SituacaoArquivo
    {
        Processando = 0,
        Importado = 1,
        ComErros = 2,
        ERRO = 3,
        SUCESSO = 4,
        ALERTA = 5,
        NAO_PROCESSADO = 6
    }
}
