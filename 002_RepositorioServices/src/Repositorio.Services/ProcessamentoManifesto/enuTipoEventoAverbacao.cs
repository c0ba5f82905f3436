/*
 * Averbacao event types; only Emissao, valued 0, is defined.
 */
namespace Repositorio.Services.ProcessamentoManifesto
{
    public enum enuTipoEventoAverbacao
    {
        Emissao = 0
    }
}
